/*
 * On Start, spins to 200 degrees around Z over 0.33 seconds, then destroys the parent object along
 * with this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Shovel : MonoBehaviour
{

	public Shovel()
	{

	}

	// Use this for initialization
	void Start()
	{

		transform.DOLocalRotate(
			new Vector3(
				transform.localRotation.eulerAngles.x,
				transform.localRotation.eulerAngles.y,
				200.0f
			), 0.33f, RotateMode.FastBeyond360).OnComplete(destroyShovel);


	}

	public void destroyShovel()
	{
		Destroy(gameObject.transform.parent.gameObject);
	}

}
