using UnityEngine;
using UnityEngine.UI;

public class StarsCounterScript : MonoBehaviour
{
    //La estrella que se muestra depende de la cantidad de "llaves" que se tienen
    //Esta verificacion se hace en el centro de carga, al entrar en el metodo
    //loadNext de SceneController, el cual llama a este escript

    public int numberStars;
    private GameObject starsCounter;
    private GameObject father;
    private int lev;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SetStars(int numStars)
    {   
        //Se recibe la cantidad de estrellas para cargar
        starsCounter = this.gameObject;
        father = starsCounter.transform.parent.gameObject;
        numberStars = numStars;
        starsCounter.transform.Find("1").gameObject.SetActive(false);
        starsCounter.transform.Find("2").gameObject.SetActive(false);
        starsCounter.transform.Find("3").gameObject.SetActive(false);
        if (numberStars == 1)
        {
            starsCounter.transform.Find("1").gameObject.SetActive(true);
            starsCounter.transform.Find("2").gameObject.SetActive(false);
            starsCounter.transform.Find("3").gameObject.SetActive(false);
        }
        if (numberStars == 2)
        {
            starsCounter.transform.Find("1").gameObject.SetActive(true);
            starsCounter.transform.Find("2").gameObject.SetActive(true);
            starsCounter.transform.Find("3").gameObject.SetActive(false);
        }
        if (numberStars == 3)
        {
            starsCounter.transform.Find("1").gameObject.SetActive(true);
            starsCounter.transform.Find("2").gameObject.SetActive(true);
            starsCounter.transform.Find("3").gameObject.SetActive(true);
        }
    }
    void Update()
    {

    }
}
