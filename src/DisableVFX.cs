/*
 * Hides this object at start unless the level's last digit is 6 to 9 or 0; for example, level 23
 * is hidden while 27 and 30 stay visible.
 */
using UnityEngine;

public class DisableVFX : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if((GameControll.instance.level % 10) < 6 && (GameControll.instance.level % 10) != 0)
        {
            this.transform.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
