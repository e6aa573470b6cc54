using UnityEngine;

public class RotateParticle : MonoBehaviour
{
    public float speed = 300f;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * speed,Space.Self);
    }
}
