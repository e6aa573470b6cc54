/*
 * The crown on top of the tower (TowerControll.crownInstance). Its winBox is the box at the top that holds the
 * WinBox: the level music, the win fireworks, the loss sound and the trigger for the NPCs that reach the top.
 */
using UnityEngine;

public class CrownControll : MonoBehaviour {

	public Transform winBox;

}
