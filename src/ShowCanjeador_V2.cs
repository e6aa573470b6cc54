/*
 * Shows the block panel, then asks the canjeador's InSelectLevel component to open its window.
 */
using UnityEngine;

public class ShowCanjeador_V2 : MonoBehaviour {

	public GameObject canjeador;
	public GameObject blockPanel1;


	public void openWindow()
	{
		blockPanel1.SetActive (true);
		canjeador.GetComponent<InSelectLevel> ().openWindow ();
	}
}
