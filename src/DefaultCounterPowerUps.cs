/*
 * On Start, writes the six counts set on this component into PlayerPrefs under fixed counter keys,
 * overwriting whatever those keys held before.
 */
using UnityEngine;

public class DefaultCounterPowerUps : MonoBehaviour {
public int Freeze, DestroyPower, Swap, Comodin,SlowMotion, Reverse;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("counterFreeze", Freeze);
		PlayerPrefs.SetInt ("counterDestroy", DestroyPower);
		PlayerPrefs.SetInt ("counterSwap", Swap);
		PlayerPrefs.SetInt ("counterComodin", Comodin);
		PlayerPrefs.SetInt ("counterSlow", SlowMotion);
        PlayerPrefs.SetInt("counterReverse", Reverse);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
