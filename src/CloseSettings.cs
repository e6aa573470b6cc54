using UnityEngine;
using UnityEngine.Sprites;
using DG.Tweening;

public class CloseSettings : MonoBehaviour {

    public GameObject menu, menuHide, btns, blockPanel;      //Asignamos en cada una de nuestras variables publicas: menu =>, menuHide =>, btns =>, blockPanel =>.
    public AudioClip movingSound;                            //Variable para nuestro sonido del panel.

    private const string STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";    //Permiso de android necesario para acceder al albun de fotos.

    public GameObject blockPanel1;

    bool moveFlag;                                          //Condición que nos permitira activar la aparición o desaparición de nuestro panel.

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
            menu.transform.localPosition = Vector3.MoveTowards(menu.transform.localPosition, menuHide.transform.localPosition, speed);        //Movemos el panel hacia la posición del panel desactivado.

            if (menu.transform.localPosition.x >= menuHide.transform.localPosition.x) 
            {
                moveFlag = false;                           //Detenemos el movimiento.
                if (btns != null) 
                {
                    btns.GetComponent<CanvasGroup>().alpha = 1;     //Si existen los botones, los hacemos visibles de nuevo.
                }           
            }
        }
    }

    //Método de nuestro click para mover el panel y sonido del panel.
    public void click()
    {
        moveFlag = true;
        blockPanel.SetActive(false);
        AudioSource.PlayClipAtPoint(movingSound, Camera.main.transform.position, 1.0f);
    }

    //Método para el cierre del menu con animación de escala.
    public void clickClose()
    {
        menu.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f)
            .SetEase(Ease.InCirc, 1f, -1f)
            .OnComplete(hideBlackPanel);
    }

    //Comprobamos si tenemos el permiso de almacenamiento (solo en android).
    private bool CheckPermissions()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return true;
        }

        return AndroidPermissionsManager.IsPermissionGranted(STORAGE_PERMISSION);
    }

    //Solicitamos el permiso de almacenamiento y cerramos el menu.
    public void OnGrantButtonPress()
    {
        AndroidPermissionsManager.RequestPermission(new string[] { STORAGE_PERMISSION }, new AndroidPermissionCallback(
            grantedPermission =>
            {
                OnBrowseGalleryButtonPress();
            },
            deniedPermission =>
            {
            }));

        menu.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f)
            .SetEase(Ease.InCirc, 1f, -1f)
            .OnComplete(hideBlackPanel);
    }

    public void OnBrowseGalleryButtonPress()
    {
        if (!CheckPermissions())
        {
            Debug.LogWarning("Missing permission to browse device gallery, please grant the permission first");
            return;
        }

        Debug.Log("Browsing Gallery...");
    }

    //Método para el cierre del menu con retraso.
    public void clickClose2()
    {
        menu.transform.DOScale(new Vector3(0f, 0f, 0f), 0.45f)
            .SetEase(Ease.InCirc, 1f, -1f)
            .SetDelay(0.4f)
            .OnComplete(hideBlackPanel);
    }

    //Ocultamos el panel de bloqueo.
    public void hideBlackPanel()
    {
        blockPanel1.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    public void clickClosePolicys()
    {
        menu.SetActive(false);
    }

    public void clickClosePrivacy()
    {
        OnGrantButtonPress();
    }
    
}
