/*
 * Runs a step-by-step tutorial on the map screen. Each call to Continuar advances cont and sets up
 * one step: panel size and position, text, icons and pointing hands. Start reads the PlayerPrefs
 * keys tutorial1, tutorial3 and tutorial4 to skip stages already seen or to resume a later stage
 * by presetting cont. Update animates the two hands back and forth between marker objects
 * according to handMovement and handMovementLeft, which the steps set and clear. Finishing a stage
 * writes its key so Start can act on it next time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TutorialScript : MonoBehaviour {
	public GameObject theHand;
	public GameObject theHandLeft;
	public Text texto;
	public RectTransform background;
	public GameObject tower;
	public GameObject tutorial;
	public GameObject reqs;
	public GameObject topScroll;
	public GameObject bottomScroll;
	public GameObject posClickHand;
	public GameObject HandLeft1;
	public GameObject HandLeft2;
	public GameObject HandRight1;
	public GameObject HandRight2;
	public GameObject HandStoreRight1;
	public GameObject HandStoreRight2;
	public GameObject HandCoin1;
	public GameObject HandCoin2;
	public GameObject HandGem1;
	public GameObject HandGem2;
	/// <summary>
	/// Continuar increments this before switching, so when it holds n the next call runs case n+1.
	/// </summary>
	public int cont = 0;
	public GameObject Torre;
	public Image Icon;
	/// <summary>
	/// Keeps scaleCoroutine looping while it is true.
	/// </summary>
	bool TorreBand = true;
	/// <summary>
	/// State for theHand. 0 is idle, 1 and 2 move between bottomScroll and topScroll, 3 and 4
	/// between the HandRight markers, 5 and 6 between the HandStoreRight markers, 7 and 8 between
	/// the coin markers, and 9 and 10 between the gem markers.
	/// </summary>
	int handMovement = 0;
	/// <summary>
	/// State for theHandLeft. 0 is idle, and 1 and 2 move between HandLeft2 and HandLeft1.
	/// </summary>
	int handMovementLeft = 0;
	bool tuto = true;
	/// <summary>
	/// Cleared when the requirements stage ends in case 7.
	/// </summary>
	public bool tutoReqs = true;
	public GameObject store1;
	public GameObject store2;

	// Use this for initialization
	void Start () {
		// The checks below are independent and run in order, so when several keys match, the last
		// matching block decides cont and the panel. Here cont = 5 makes the next Continuar run
		// case 6.
		if (PlayerPrefs.GetInt ("tutorial1") == 1) {
			tutorial.SetActive (false);
			cont = 5;
		}
		// cont = 7 makes the next Continuar run case 8, the start of the gem-tower steps.
		if (PlayerPrefs.GetInt ("tutorial3") == 1) {
			tutorial.SetActive (true);
			background.sizeDelta = new Vector2 (718, 230);
			texto.text = "Felicidades has conquistado tu primer torre. ";
			cont = 7;
		}
		// A value of 2 is written by case 14, so a finished store stage only shows store1.
		if (PlayerPrefs.GetInt ("tutorial4") == 2) {
			store1.SetActive (true);
		}
		// A value of 1 starts the store stage. The panel is lowered 50 units and the overlay made
		// transparent. cont becomes 11 so the next call runs case 12, and theHand begins swinging
		// between the store markers in state 5.
		if (PlayerPrefs.GetInt ("tutorial4") == 1) {
			tutorial.SetActive (true);
			store1.SetActive (true);
			// Assigning a Vector2 to localPosition sets local z to 0.
			background.transform.localPosition = new Vector2 (background.localPosition.x , background.localPosition.y - 50);
			Color auxC = new Color ();
			ColorUtility.TryParseHtmlString ("#00000000", out auxC);
			tutorial.transform.GetChild (0).GetComponent<Image> ().color = auxC;
			background.sizeDelta = new Vector2 (718, 380);
			cont = 11;
			theHand.transform.localPosition = HandStoreRight1.transform.localPosition;
			theHand.SetActive (true);
			handMovement = 5;
			texto.text = "Aqui encontraras la tienda de Poderes especiales. En ella puedes comprar utilizando el dinero ganado en las torres. ";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Each pair of states moves theHand toward one marker with MoveTowards. When the hand
		// reaches or passes that marker on one axis, the state flips to its partner, giving an
		// endless back-and-forth.
		switch (handMovement) {
		case 1:
			{
				// The scroll hint moves at 500 units per second, while the other hints use 100.
				// Multiplying by deltaTime keeps the speed independent of frame rate.
				float step = 500 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, bottomScroll.transform.localPosition, step);
				if (theHand.transform.localPosition.y <= bottomScroll.transform.localPosition.y) {
					handMovement = 2;
				}
				break;
			}
		case 2:
			{
				float step = 500 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, topScroll.transform.localPosition, step);
				if (theHand.transform.localPosition.y >= topScroll.transform.localPosition.y) {
					handMovement = 1;
				}
				break;
			}
		case 3:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandRight2.transform.localPosition, step);
				// States 3 to 10 test only x, so each pair relies on its two markers sitting at
				// different horizontal positions.
				if (theHand.transform.localPosition.x >= HandRight2.transform.localPosition.x) {
					handMovement = 4;
				}
				break;
			}
		case 4:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandRight1.transform.localPosition, step);
				if (theHand.transform.localPosition.x <= HandRight1.transform.localPosition.x) {
					handMovement = 3;
				}
				break;
			}
		case 5:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandStoreRight2.transform.localPosition, step);
				if (theHand.transform.localPosition.x >= HandStoreRight2.transform.localPosition.x) {
					handMovement = 6;
				}
				break;
			}
		case 6:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandStoreRight1.transform.localPosition, step);
				if (theHand.transform.localPosition.x <= HandStoreRight1.transform.localPosition.x) {
					handMovement = 5;
				}
				break;
			}
		case 7:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandCoin1.transform.localPosition, step);
				// The coin and gem pairs head first toward their lower-x marker (<=), the reverse
				// order of the right-hand and store pairs.
				if (theHand.transform.localPosition.x <= HandCoin1.transform.localPosition.x) {
					handMovement = 8;
				}
				break;
			}
		case 8:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandCoin2.transform.localPosition, step);
				if (theHand.transform.localPosition.x >= HandCoin2.transform.localPosition.x) {
					handMovement = 7;
				}
				break;
			}
		case 9:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandGem1.transform.localPosition, step);
				if (theHand.transform.localPosition.x <= HandGem1.transform.localPosition.x) {
					handMovement = 10;
				}
				break;
			}
		case 10:
			{
				float step = 100 * Time.deltaTime;
				theHand.transform.localPosition = Vector3.MoveTowards (theHand.transform.localPosition, HandGem2.transform.localPosition, step);
				if (theHand.transform.localPosition.x >= HandGem2.transform.localPosition.x) {
					handMovement = 9;
				}
				break;
			}
		}
		// theHandLeft runs its own state machine in the same frame, so both hands can move at
		// once.
		switch (handMovementLeft) {
		case 1:
			{
				float step = 100 * Time.deltaTime;
				theHandLeft.transform.localPosition = Vector3.MoveTowards (theHandLeft.transform.localPosition, HandLeft2.transform.localPosition, step);
				if (theHandLeft.transform.localPosition.x <= HandLeft2.transform.localPosition.x) {
					handMovementLeft = 2;
				}
				break;
			}
		case 2:
			{
				float step = 100 * Time.deltaTime;
				theHandLeft.transform.localPosition = Vector3.MoveTowards (theHandLeft.transform.localPosition, HandLeft1.transform.localPosition, step);
				if (theHandLeft.transform.localPosition.x >= HandLeft1.transform.localPosition.x) {
					handMovementLeft = 1;
				}
				break;
			}
		}
	}
	/// <summary>
	/// A press runs case cont+1. Case 4 sets cont to 5 itself, so the press after it runs case 6.
	/// </summary>
	public void Continuar(){
		cont++;
		switch(cont){
		case 1:
			background.sizeDelta = new Vector2(718,400);
		  texto.text = "Tower Troopers es una nueva experiencia de juego de rompecabezas. Donde podras tener decenas de aventuras para divertirte.";
			break;
		case 2:
			{
				background.sizeDelta = new Vector2 (718, 300);
		  		texto.text = "Para desplazarte por los diferentes escenarios, solo escrollea el mapa hacia arriba o abajo.";
		     	theHand.SetActive(true);
				handMovement = 1;
				break;
			}
		case 3:
			{
				handMovement = 0;
				// Replaces the scroll motion with a fixed tap position, using world position here
				// rather than localPosition, and starts the iTween punch-scale loop.
				theHand.transform.position = posClickHand.transform.position;
				beatCoroutine ();
				background.sizeDelta = new Vector2 (718, 280);
				texto.text = "Para iniciar un juego presiona una torre desbloqueada en el mapa.";
				tower.SetActive (true);

				break;
			}
		case 4:
			{
				tutorial.SetActive (false);
				theHand.SetActive (false);
				tower.SetActive (false);
				cont = 5;
				tuto = false;
				// Setting tutorial1 to 1 makes Start hide this first stage on later loads.
				PlayerPrefs.SetInt ("tutorial1", 1);
				break;
			}
		case 5:
			{
				tutorial.SetActive (true);
				Color auxC = new Color ();
				ColorUtility.TryParseHtmlString ("#00000000", out auxC);
				// The overlay becomes transparent here. Case 6 restores partly transparent black
				// with #000000BA.
				tutorial.transform.GetChild (0).GetComponent<Image> ().color = auxC;
				background.sizeDelta = new Vector2 (718, 330);
				texto.text = "Cada nivel tiene ciertos requisitos que necesitaras cumplir para continuar. Al aceptar los requerimientos del nivel estos personajes se restaran de tus tropas";

				break;
			}
		case 6:
			{
				reqs.SetActive (false);
				theHandLeft.SetActive (true);
				theHand.SetActive (true);
				// Called with no arguments, iTween.Stop halts every running iTween animation,
				// which ends the punch-scale loop started in case 3.
				iTween.Stop ();
				theHand.transform.localPosition = HandRight1.transform.localPosition;
				Color auxC = new Color ();
				ColorUtility.TryParseHtmlString ("#000000BA", out auxC);
				tutorial.transform.GetChild (0).GetComponent<Image> ().color = auxC;
				background.sizeDelta = new Vector2 (1150, 380);
				handMovementLeft = 1;
				// Both hands start moving together: theHand between the HandRight markers and
				// theHandLeft between the HandLeft markers.
				handMovement = 3;
				texto.text = "Aqui aparecen todos los personajes que tienes en el momento. Trus tropas se recuperan con el pasar del tiempo y cada uno requiere diferentes tiempos. En cada ultimo nivel de escenario podras desbloquear nuevos personajes.";
				break;
			}
		case 7:
			{
				handMovement = 0;
				handMovementLeft = 0;
				reqs.SetActive (true);
				tutorial.SetActive (false);
				tutoReqs = false;
				// Marks the requirements stage as finished under the key tutorial2.
				PlayerPrefs.SetInt ("tutorial2", 1);
				break;
			}
		case 8:
			{
				// These offsets add up. Case 8 moves the panel 200 left, case 9 moves it 200 right
				// and 50 up, and case 10 moves it 50 down, so after case 10 it is back where case
				// 8 found it.
				background.transform.localPosition =  new Vector2(background.localPosition.x - 200,background.localPosition.y);
				background.sizeDelta = new Vector2 (1150, 310);
				texto.text = "Si observas bien el mapa podras ver que cada torre es diferente. Existen unas con una gema encima. Estas torres cada cierto tiempo te dan puntos de experiencia.";
				Torre.SetActive (true);
				break;
			}
		case 9:
			{
				background.transform.localPosition =  new Vector2(background.localPosition.x + 200,background.localPosition.y +50);
				background.sizeDelta = new Vector2 (718, 330);
				texto.text = "Las torres con gema pueden ser atacadas de manera aleatoria y durante un tiempo. Debes estar alerta para defender!";
				// Resources.Load looks the sprite up by path inside a Resources folder. The as
				// cast yields null if the asset is not a Sprite.
				Sprite img = Resources.Load("sword", typeof(Sprite)) as Sprite;
				Icon.sprite = img;
				Icon.gameObject.SetActive (true);
				break;
			}
		case 10:
			{
				background.transform.localPosition =  new Vector2(background.localPosition.x,background.localPosition.y-50);
				texto.text = "Si no logras defender tu torre, entonces sera destruida y se te cobrara el costo de restauracion.";
				Sprite img = Resources.Load("hammer", typeof(Sprite)) as Sprite;
				Icon.sprite = img;
				string path = "Torre1/TorreDestruida1";
				Sprite torr = Resources.Load(path, typeof(Sprite)) as Sprite;
				// Swaps the tower image for its destroyed sprite and hides the tower's first
				// child.
				Torre.GetComponent<Image> ().sprite = torr;
				Torre.transform.GetChild (0).gameObject.SetActive (false);
				break;

			}
		case 11:
			{
				// Start reopens this stage only when tutorial3 equals 1, so writing 2 keeps it
				// closed.
				PlayerPrefs.SetInt ("tutorial3", 2);
				tutorial.SetActive (false);
				break;
			}
		case 12:
			{
				// Reassigns the current x and y, so the only change is local z becoming 0.
				background.transform.localPosition = new Vector2 (background.localPosition.x , background.localPosition.y);
				theHand.transform.localPosition =  HandCoin2.transform.localPosition;
				// Starts the coin swing from HandCoin2, heading toward HandCoin1.
				handMovement = 7;
				texto.text = "Tambien aqui encontraras tus monedas obtenidas en cada nivel. Tambien aqui podras comprar mas monedas si te hacen falta.";
				break;
			}
		case 13:
			{
				background.transform.localPosition = new Vector2 (background.localPosition.x , background.localPosition.y);
				theHand.transform.localPosition =  HandGem1.transform.localPosition;
				handMovement = 9;
				texto.text = "Aqui se muestran las gemas que has logrado recolectar y te serviran para competir contra tus amigos.";
				break; 
			}
		case 14:
			{
				tutorial.SetActive (false);
				// Setting tutorial4 to 2 makes Start show only store1 next time.
				PlayerPrefs.SetInt ("tutorial4", 2);
				break;
			}

		}
	}
	/// <summary>
	/// Loops an iTween punch scale of 0.2 on x and y, with a 0.5 s duration and a 1 s delay.
	/// </summary>
	public void beatCoroutine(){
		Hashtable parameters = new Hashtable();
		parameters.Add("amount", new Vector3(0.2f,0.2f,0));
		parameters.Add("delay", 1f);
		parameters.Add("looptype", iTween.LoopType.loop);
		parameters.Add("time", 0.5f);
		iTween.PunchScale(theHand, parameters);
	}
	/// <summary>
	/// Grows the scale by 0.01 per frame while x is at most 1.3. The shrink branch runs only once x
	/// exceeds 1.3, so x settles just around 1.3, for example 1.305 to 1.295 and back. The
	/// two-argument Vector3 sets z to 0. The loop ends when TorreBand is false.
	/// </summary>
	IEnumerator scaleCoroutine(){
		while (TorreBand == true) {
			yield return null;
			if (theHand.transform.localScale.x <= 1.3f) {
				theHand.transform.localScale = new Vector3 (theHand.transform.localScale.x + 0.01f, theHand.transform.localScale.y + 0.01f);
			}else if (theHand.transform.localScale.x >= 1f) {
				theHand.transform.localScale = new Vector3 (theHand.transform.localScale.x - 0.01f, theHand.transform.localScale.y - 0.01f);
			}	
		}
	}
}
