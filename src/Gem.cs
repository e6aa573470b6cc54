/*
 * A gem that a block carries (Block spawns it on the block and gives it the block's gem value).
 * When an enemy reaches the block first, pickUpGem takes the gem off the block and removes it.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    public int value;

    public void pickUpGem()
    {
        transform.parent = null;
        Destroy(gameObject);
    }
}
