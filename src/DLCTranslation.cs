using UnityEngine;
using DG.Tweening;

public class DLCTranslation : MonoBehaviour
{
    public UnityEngine.UI.Text GoBackText;

    // Start is called before the first frame update
    void Start()
    {
        GoBackText.text = GameControll.instance.dataBase.getGUI_Text("regresarMapa");
    }
}
