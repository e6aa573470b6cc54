/*
 * Holds a bubble's grid cell. destroyBubble adds one to the "bubbles" win counter, plays the pop
 * clip at the sound controller, spawns the particle prefab at the given point and removes the
 * bubble.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    public int ren, col;
    public Transform model, particleOnDestroy;

    // Use this for initialization
    void Start ()
	{
	}

    // Update is called once per frame
    void Update() {
		
	}

    public void destroyBubble(Vector3 partSpawnPoint) {
        GameControll.instance.dataBase.updateWinCondition("bubbles",1);
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.bubblePop,GameControll.instance.soundControll.transform.position);

        Instantiate(particleOnDestroy, partSpawnPoint, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
