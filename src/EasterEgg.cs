/*
 * Counts calls to callEaster, starting from the Inspector value of cont, and loads scene "s" when
 * the count reaches exactly 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class EasterEgg : MonoBehaviour
{
    public int cont = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void callEaster()
    {
        cont++;
        if(cont == 10)
        {
            SceneManager.LoadScene("s");
        }
    }
}
