/*
 * On Start the bomb punches its scale, then shrinks to zero over half a second with an OutExpo
 * ease, then destroys its own GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class BombExplode : MonoBehaviour {

    // Use this for initialization
    void Start () {
        transform.DOPunchScale(new Vector3(0.5f,0.5f,0.5f), 0.5f, 5, 0.5f).OnComplete(reduceScale);
    }
	
    public void reduceScale()
    {
        transform.DOScale(new Vector3(0f, 0f, 0f), 0.5f).OnComplete(destroyBomb).SetEase(Ease.OutExpo);
    }

    public void destroyBomb()
    {
        Destroy(this.gameObject);
    }

}
