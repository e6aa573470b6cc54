/*
 * exit0 loads the scene named "Map" in single mode, which unloads every scene currently open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ExitEaster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void exit0()
    {
        SceneManager.LoadScene("Map");
    }
}
