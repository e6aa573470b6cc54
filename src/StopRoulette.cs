using UnityEngine;

public class StopRoulette : MonoBehaviour
{
    public GameObject jaulas;
    RotationJail stoper;
    // Start is called before the first frame update
    void Start()
    {
        stoper = jaulas.GetComponent<RotationJail>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void stopRoulette(){
        stoper.stop();
    }
}
