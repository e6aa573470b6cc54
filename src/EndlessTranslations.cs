using UnityEngine;
using DG.Tweening;

public class EndlessTranslations : MonoBehaviour
{
    public UnityEngine.UI.Text PowerUpsText;
    public UnityEngine.UI.Text buttonText;

    // Start is called before the first frame update
    void Start()
    {
        PowerUpsText.text = GameControll.instance.dataBase.getGUI_Text("iniciar");
        buttonText.text = GameControll.instance.dataBase.getGUI_Text("jugar");
    }

}
