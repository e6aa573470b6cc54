/*
 * Drives one level-goal icon: it turns a numeric id into a sprite loaded from Resources, shows the
 * remaining amount and counts it down, either through setNewVal or through the static
 * HintsManager.onDecrease event it listens to while enabled. setNewVal takes the new remaining
 * count and applies the difference after a delay in a coroutine, and its two-argument form keeps
 * one later value waiting while that coroutine runs. At zero the hint is marked achieved, hides
 * its count and shows its achieved icon, with a punch-scale through the TokyoDTween component. Ids
 * that getPath does not list make the object deactivate itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PrivoDor;

/// Description:    This script override all the methods to manage an isolated icon
[RequireComponent (typeof(TokyoDTween))]
public class Hint : MonoBehaviour 
{
	// For the hint 
	[Header("Values")]
	public int m_id;
	/// <summary>
	/// Remaining count to collect; decreaseCountHint clamps it at 0.
	/// </summary>
	public int m_amount;
	public bool m_achieved;
	// for the hint elements 
	[Header("UI elements")]
	public Image m_icon;
	public Text m_amountText;
	public Image m_achievedIcon;
	// The dot tween methods for show the punch scale behaviour
	[Header("DOT Tween Punch Scale")]
	public Vector3 _punch;
	public float _duration;
	public int _vibrato;
	public float _elasticity;
	// Auxiliar atributes 
	public string m_path;
	private bool _animateFlag =  true;
	/// <summary>
	/// Set while setNewValCoroutine is waiting, so only one delayed update runs at a time.
	/// </summary>
	private bool _animationBusy;
	/// <summary>
	/// Latest value queued by the two-argument setNewVal during a busy update; -1 means none, since
	/// 0 is a valid target.
	/// </summary>
	private int _pendingNewVal = -1;

	// For particles effects
	public WinCondition.conditionType conditionType;
	/// <summary>
	/// Raised by the two-argument setNewVal when its delayed update starts and cleared once the
	/// delay ends.
	/// </summary>
	public bool readyForParticle;

	// Suscribe the objects for the event 
	void OnEnable ()
	{
		// Only enabled hints receive the static event; OnDisable removes the handler so inactive
		// hints are skipped.
		HintsManager.onDecrease += decreaseCountHint;
	}

	// Unsuscribe the objects for the event 
	void OnDisable ()
	{
		HintsManager.onDecrease -= decreaseCountHint;
	}

	/// <summary>
	/// Awake this instance, sets the default ui elements, and the basic parameters verification
	/// </summary>
	void Awake ()
	{
		m_achieved = false;
        if(m_achievedIcon)
		    m_achievedIcon.gameObject.SetActive (false);
		// validations
		if (m_id <= 0 || m_amount <= 0) 
		{
			Debug.Log ("Id or amount in " + gameObject.name + " is equal or less than zero");
			// A hint with a non-positive id or amount deactivates itself before any setup runs.
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The set functions to assign the information to the hint
	/// </summary>
	public void set ()
	{
		m_path = getPath (m_id);
		// getPath returns "_" for unknown ids, which disables the hint instead of loading a
		// sprite.
		if(m_path != ("_"))
		{
			m_icon.sprite = (Sprite) Resources.Load (m_path, typeof (Sprite));
			m_amountText.text = m_amount.ToString ();
		}
		else
		{
			Debug.Log ("Id is not a valid element for " + gameObject.name);
			gameObject.SetActive (false);
		}
	} 

	/// <summary>
	/// Overload of the setNweVal function
	/// </summary>
	public void setNewVal (int id, int newVal, WinCondition.conditionType condType)
	{
		// validate if you must create it 
		if (m_path == string.Empty) 
		{
			set (id, newVal);
			conditionType = condType;
			return;
		}

		// newVal is the new remaining count, turned into a decrement: with m_amount 10 and newVal
		// 7 the coroutine subtracts 3. A newVal at or above m_amount, an inactive object or a busy
		// update makes this overload do nothing, without queuing.
		int new_amount =  m_amount - newVal;
		if (new_amount > 0 && gameObject.activeSelf && !_animationBusy)
			StartCoroutine (setNewValCoroutine (id, new_amount));
	}

	/// <summary>
	/// Sets a new value (quantity) for the currently hint
	/// </summary>
	public void setNewVal (int id, int newVal)
	{
		// validate if you must create it 
		if (m_path == string.Empty) 
		{
			set (id, newVal);
			return;
		}

		int new_amount =  m_amount - newVal;
		// Unlike the overload above, a value arriving while busy is kept, and a newer one replaces
		// it.
		if (new_amount > 0 && gameObject.activeSelf && _animationBusy)
			_pendingNewVal = newVal;
		if (new_amount > 0 && gameObject.activeSelf && !_animationBusy)
		{
			readyForParticle = true;
			StartCoroutine (setNewValCoroutine (id, new_amount));
		}
	}

	private IEnumerator setNewValCoroutine(int id, int new_amount)
	{
		_animationBusy = true;
		// The wait length comes from gameHuds.delayForUpdate, so the count changes after that
		// delay rather than at once.
		yield return new WaitForSeconds(GameControll.instance.cameraControll.gameHuds.delayForUpdate);
		readyForParticle = false;
		decreaseCountHint (id, new_amount);
		// Reaching zero calls tigerControl.playCondition and plays the conditionAchived clip at
		// the sound controller's position.
		if(m_amount <= 0) // if not remaining => symbol of conditions achieved
		{
			GameControll.instance.cameraControll.gameHuds.tigerControl.playCondition();
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.conditionAchived, GameControll.instance.soundControll.transform.position);
		}
		_animationBusy = false;
		// The queued value is reapplied against the updated amount: if 10 became 7 and 5 was
		// queued meanwhile, a second update subtracts 2.
		if (_pendingNewVal >= 0)
		{
			int pending = _pendingNewVal;
			_pendingNewVal = -1;
			setNewVal (id, pending);
		}
	}

	/// <summary>
	/// Overload of the set function
	/// </summary>
	public void set (int id, int amount)
	{
		// Unlike the parameterless set, this takes id and amount from the caller and does not log
		// an invalid id.
		m_id = id;
		m_path = getPath (id);

		if (m_path != ("_"))
		{
			m_icon.sprite = (Sprite) Resources.Load (m_path, typeof (Sprite));
			m_amount = amount;
			m_amountText.text = m_amount.ToString ();
		}
		else
		{
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// set the id. and the sprite associate with that id
	/// </summary>
	public void setId (int id)
	{
		m_id = id;
		m_path = getPath (id);
		if (m_path != "_") 			
			m_icon.sprite = (Sprite) Resources.Load (m_path, typeof (Sprite));
		else
		{
			Debug.Log ("Id is not a valid element for " + gameObject.name);
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// setAmount the specified amount.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void setAmount (int amount)
	{
		// Replaces the count and text directly, with no delay, animation or change to the achieved
		// state.
		m_amount = amount;
		m_amountText.text = m_amount.ToString ();
	}

	/// <summary>
	/// decreaseCountHint this specified id and amount
	/// </summary>
	public void decreaseCountHint (int id, int amount)
	{
		// Runs both from the coroutine and from HintsManager.onDecrease; hints with another id
		// ignore the call.
		if (id == m_id) 
		{
			m_amount -= amount;
			if (m_amount <= 0) 
			{
				m_amount = 0;
				
				// The punch plays only the first time the hint is achieved; later calls that keep
				// it at 0 just reapply the achieved look.
				if(!m_achieved)
					doResortAnimation ();
				m_achieved = true;
				m_achievedIcon.gameObject.SetActive (true);
				m_amountText.gameObject.SetActive (false);
			}
			else 
			{
				m_amountText.text = m_amount.ToString ();
				// A partial decrease updates the text and punches the icon; for example 7 minus 2
				// shows 5.
				doResortAnimation ();
			}
		}
	}

	/// <summary>
	/// doResortAnimation this instance.
	/// </summary>
	public void doResortAnimation ()
	{
		// The RequireComponent attribute on the class makes Unity add TokyoDTween, so this lookup
		// has a component to find.
		TokyoDTween m_dTween = GetComponent<TokyoDTween>();
		m_dTween.DOPunchScale(transform, _punch, _duration, _vibrato, _elasticity);
	}

	/// <summary>
	/// getPath the specified id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private string getPath (int id)
	{
		// Maps an id to a sprite path under Resources; several ids share one sprite, such as 18
		// and 19, 21 and 24, and 530 through 580, and any id not listed returns "_", which the set
		// methods treat as invalid.
		switch (id) 
		{
                
            // Staggers:
            case 4: 
                {
                    return "GUI_Hints/UI_minion_01";
                }
            case 8: 
                {
                    return "GUI_Hints/UI_gameblock_04";
                }		
            case 9: 
                {
                    return "GUI_Hints/UI_gameblock_06";
                }
            case 10: 
                {
                    return "GUI_Hints/UI_gameblock_02";
                }
            case 11: 
                {
                    return "GUI_Hints/UI_gameblock_03";
                }
            case 12: 
                {
                    return "GUI_Hints/UI_gameblock_05";
                }
            case 13: 
                {
                    return "GUI_Hints/UI_sun_01";
                }
            case 15: 
                {
                    return "GUI_Hints/UI_ball_01";
                }
            case 17: 
                {
                    return "GUI_Hints/UI_rope_01";
                }
            case 18: 
                {
                    return "GUI_Hints/UI_alfiletero_01";
                }
            case 20: 
                {
                    return "GUI_Hints/UI_seguro_01";
                }
            case 21:
                {
                    return "GUI_Hints/UI_bomba_01";
                }
            // Alone items:	
            case 16: 
                {
                    return "GUI_Hints/UI_relleno_01";
                }
            case 19: 
                {
                    return "GUI_Hints/UI_alfiletero_01";
                }
            case 14: 
                {
                    return "GUI_Hints/UI_metalbox_01";
                }		
            case 22:
                {
                    return "GUI_Hints/UI_flechas_01";
                }
            case 23: 
                {
                    return "GUI_Hints/UI_quinque_01";
                }
            case 24: 
                {
                    return "GUI_Hints/UI_bomba_01";
                }
            case 25: 
                {
                    return "GUI_Hints/UI_fuegos_01";
                }
            // Random Gameplays:
            case 108: 
                {
                    return "GUI_Hints/UI_gameblock_01";
                }
            case 110: 
                {
                    return "GUI_Hints/UI_relogbomba_01";
                }
            case 111: 
                {
                    return "GUI_Hints/UI_gema_01";
                }
            case 112: 
                {
                    return "GUI_Hints/UI_randBlock";
                }
            case 113: 
                {
                    return "GUI_Hints/UI_randObject";
                }
            case 114: 
                {
                    return "GUI_Hints/UI_maquinaCocer";
                }
            case 115: 
                {
                    return "GUI_Hints/UI_BolasBillar";
                }
            case 116: 
                {
                    return "GUI_Hints/UI_jaula";
                }	
            case 200: 
            {
                return "GUI_Hints/UI_maquinaCocer";
            }
            case 210: 
            {
                return "GUI_Hints/UI_RelojArena"; 
            }
            case 220: 
            {
                return "GUI_Hints/UI_Secuencia";
            }
            case 230: 
            {
                return "GUI_Hints/UI_Iman";
            }
            case 240: 
            {
                return "GUI_Hints/UI_Ruleta"; 
            }
            case 250: 
            {
                return "GUI_Hints/UI_globo";
            }
            case 260: 
            {
                return "GUI_Hints/UI_Ruleta"; 
            }
            case 310: 
            {
                return "GUI_Hints/UI_Secuencia";
            }
            case 320: 
            {
                return "GUI_Hints/UI_randBObject"; 
            }
            case 330: 
            {
                return "GUI_Hints/UI_Mosca";
            }	
			case 370:
			{
				return "GUI_Hints/UI2_Coin_01";
			}
			case 510: 
			{
				return "GUI_Hints/UI_tortuga";
			}
			case 520: 
			{
				return "GUI_Hints/UI_pollo";
			}
			case 530:
			{
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			}
			case 540:
			{
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			}
			case 550:
			{
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			}
            case 560:
			{
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			}
			case 570:
			{
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			}
			case 580:
			{
				return "GUI_Hints/WoolyBlast_PowerupCandado_01";
			}
        			
			default: 
			{
				return "_";
			}
		}
	}

}
