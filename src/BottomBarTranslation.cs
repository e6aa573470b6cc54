/*
 * Sets the five bottom-bar button labels once in Start from texts looked up by key in
 * GameControll's database. All five Text fields must be assigned in the Inspector, and a later
 * text change is not picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomBarTranslation : MonoBehaviour
{
    [SerializeField]
    [Header("Buttons Texts")]
    private Text OpcionesText;
    [SerializeField]
    private Text MapasText;
    [SerializeField]
    private Text VictoriasText;
    [SerializeField]
    private Text ContestText;
    [SerializeField]
    private Text AventuraText;

    void Start()
    {
        OpcionesText.text = GameControll.instance.dataBase.getInGameText("options_nb");
        MapasText.text = GameControll.instance.dataBase.getInGameText("maps_nb");
        VictoriasText.text = GameControll.instance.dataBase.getInGameText("victories_nb");
        ContestText.text = GameControll.instance.dataBase.getInGameText("contests_nb");
        AventuraText.text = GameControll.instance.dataBase.getInGameText("adventure_nb");
    }
}
