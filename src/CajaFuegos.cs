/*
 * Plays a firework box. Start tints the rocket material by a color index, then a coroutine spawns
 * one Explosion at each of nine rocket transforms in timed waves and destroys the box.
 */
using UnityEngine;
using System.Collections;

public class CajaFuegos : MonoBehaviour
{
    public Transform CoheteR1, CoheteR2, CoheteR3, CoheteM1, CoheteM2, CoheteM3, CoheteL1, CoheteL2, CoheteL3;
    public GameObject Explosion;
    public int newColor;
    [SerializeField]
    private Material coheteColor;
    // Use this for initialization
    void Start()
    {
        print("color in Cajafuegos is: " + newColor);
        // Indexes 0 to 5 each set a fixed RGBA tint; any other index leaves the material's current
        // tint. SetColor changes the referenced material itself, so every renderer sharing it
        // shows the new tint.
        if(newColor==0)
        {
            coheteColor.SetColor("_Colortint", new Vector4(0.976f, 0.847f, 0.243f, 1f));
        }else
        if(newColor==1)
        {
            coheteColor.SetColor("_Colortint", new Vector4(0.96f, 0.4f, 0.435f, 1f));
        }else
        if(newColor==2)
        {
            coheteColor.SetColor("_Colortint", new Vector4(0.25f, 0.5f, 0.87f, 1f));
        }else
        if (newColor==3)
        {
            coheteColor.SetColor("_Colortint", new Vector4(0.4f, 0.06f, 1f, 1f));
        }else
        if (newColor == 4)
        {
            coheteColor.SetColor("_Colortint", new Vector4(0.196f, 0.862f, 0.521f, 1f));
        }else
        if (newColor == 5)
        {
            coheteColor.SetColor("_Colortint", new Vector4(0.968f, 0.623f, 0.258f, 1f));
        }
        // The coroutine is started by name, so renaming it means changing this string too.
        StartCoroutine("coRoutineCaja");
    }

    IEnumerator coRoutineCaja()
    {
        // Waves go off at 0.91, 1.04, 1.17 and 1.24 seconds with 1, 3, 1 and 4 explosions, and the
        // box is destroyed at 1.25 seconds.
        yield return new WaitForSeconds(0.91f);
        Instantiate(Explosion, CoheteM2.position, Quaternion.identity);
        yield return new WaitForSeconds(0.13f);
        Instantiate(Explosion, CoheteR2.position, Quaternion.identity);
        Instantiate(Explosion, CoheteM3.position, Quaternion.identity);
        Instantiate(Explosion, CoheteL3.position, Quaternion.identity);
        yield return new WaitForSeconds(0.13f);
        Instantiate(Explosion, CoheteL2.position, Quaternion.identity);
        yield return new WaitForSeconds(0.07f);
        Instantiate(Explosion, CoheteR1.position, Quaternion.identity);
        Instantiate(Explosion, CoheteR3.position, Quaternion.identity);
        Instantiate(Explosion, CoheteM1.position, Quaternion.identity);
        Instantiate(Explosion, CoheteL1.position, Quaternion.identity);
        yield return new WaitForSeconds(0.01f);
        Destroy(this.gameObject);
    }
}
