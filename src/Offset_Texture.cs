using UnityEngine;

public class Offset_Texture : MonoBehaviour {

    public Renderer rend;
    public float scrollSpeedX = 0.5f;
    public float scrollSpeedY = 0.5f;

    // Use this for initialization
    void Start()
    {

        rend = GetComponent<Renderer>();

    }

    // Update is called once per frame
    void Update()
    {

        float x = Time.time * scrollSpeedX;
        float y = Time.time * scrollSpeedY;
        rend.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(x, y));

    }
}
