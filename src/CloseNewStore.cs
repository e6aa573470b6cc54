using UnityEngine;
using DG.Tweening;

public class CloseNewStore : MonoBehaviour { 

    public GameObject store, storePos, storeHide;   //Asignamos en cada una de nuestras variables publicas los objetos del panel de la tienda.
    public AudioClip movingSound;                   //Variable para nuestro sonido de cierre de panel.
    bool moveFlag;                                  //Condición que nos permitira activar o desactivar la animación de cierre.

    public GameObject panelBlock;

    //Nuestro método Start de nuestro Script.
	void Start ()
    {
	}

    //Nuestro método Update de nuestro Script.
    void Update () 
    {
        if (moveFlag)                                       //Si la condición booleana de moveFlag sea cierra, ejecutaremos nuestro flujo de trabajo del panel de cierre.
        {     
            float speed = 2000 * Time.deltaTime;            //Creamos el vector de velocidad de nuestro panel de cierre.

            if (storePos != null)                           //Si existe la posición de nuestro panel, ejecutamos la animación de cierre.
            {   
                store.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f)
                    .SetEase(Ease.InCirc, 1f, -1f)
                    .OnComplete(hideStoreWindow);           //Reducimos la escala del panel y al terminar lo ocultamos.

                PlayerPrefs.GetInt("ShopAbierta", 1);       //Consultamos el estado de la tienda.

                moveFlag = false;                           //Detenemos el movimiento.
            } 
            else {
                PlayerPrefs.GetInt("ShopAbierta", 1);       //Consultamos el estado de la tienda.

                moveFlag = false;                           //Detenemos el movimiento.
            }                               
        }
    }

    //Método de nuestro click con el objeto para mover el panel y sonido de panel cerrado.
    public void click() 
    {
        Debug.Log("Clicked Store");
        moveFlag = true;
        AudioSource.PlayClipAtPoint(movingSound, Camera.main.transform.position, 1.0f);
    }

    //Método para el cierre de panel.
    public void hideStoreWindow() 
    {
        if (panelBlock != null) 
        {
            panelBlock.SetActive(false);
        }
     

        store.transform.localPosition = storePos.transform.localPosition;        //Ocultamos nuestro panel.
    }
}
