using System;
using UnityEngine;
public class timeInBackground : MonoBehaviour
{
    double timeAux = 0;
    // Start is called before the first frame update
    void Start()
    {
    
    }


    // Update is called once per frame
    void Update()
    {

    }

    private void OnApplicationFocus(bool pauseStatus)
    {
        if (pauseStatus)
        {
            long tiempActual = System.DateTime.Now.Ticks;
            TimeSpan resultado = new TimeSpan(tiempActual);
            timeAux = (Convert.ToDouble(PlayerPrefs.GetString("tiempoJuego"))) + resultado.TotalSeconds;
        }
    }
}
