/*
 * Counts calls to east and, on the tenth call, replaces texto's content with a fixed Spanish
 * thank-you message.
 */
using UnityEngine;
using UnityEngine.UI;

public class egs : MonoBehaviour
{
    private int cont = 0;
    public Text texto;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void east()
    {
        cont++;
        // cont is private and starts at zero, so the message is written only on the tenth call;
        // later calls just keep counting and never rewrite texto.
        if(cont == 10)
        {
            texto.text = "RR: Este agradecimiento es personal. Agradezco a Nina mi aliada en esta larga jornada de trabajos y aventuras. Siempre me escucha y apoya. Agradezco a Eva, una amiga incondicional que tambien me ha aguantado en muchas ocasiones." + "Agradezco a Lulu (Si, asi le llamo) amiga que en los ultimos dias me ha aguantado mientras le hablo de este juego." + "Tambien el agradecimiento a Sofi, que me ayudo a testear Tower Troopers y ahora Wooly Blast" + "Por ultimo, agradezco a todas las personas que ayudaron a probar y disfrutar de este juego";
        }
    }
}
