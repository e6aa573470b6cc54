using UnityEngine;
using UnityEngine.UI;


public class ShowDescription : MonoBehaviour {

	public GameObject desc;
    public Text description;
    public string descripcion;
    public Text tittle;
    public string Titulo;

  
        // Use this for initialization
        void Start ()
	{

	}

    // Update is called once per frame
    void Update ()
	{

	}


    public void showDesc()
    {
        desc.SetActive(true);
        description.text = descripcion;
        tittle.text = Titulo;
    }
}
