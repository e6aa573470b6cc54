/*
 * Drives a tower icon's look from the integer estado and level: setStatus looks up the Timer,
 * StarsCounter and StarsEmpty children and the tower, gem and action images, then toggles them and
 * picks sprites for estado 1 to 6. Start applies state 1 only when estado is below 2, so any other
 * value needs an explicit setStatus call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetStatusTower : MonoBehaviour
{

	public Sprite torreNormal;
	public Sprite torreDestruida;
	public Sprite torreGemaNormal;

	public Sprite torreSiguiente;
	public Sprite torreGemaSiguiente;
	public Sprite gema;

	public int estado;
	private Image iconActionImg;
	private Image towerImg;
	private Image gemaImg;
	private Transform timerFull;
	private Transform starsCounter;
	private Transform starsBG;

	public int level;

	void Start()
	{

		timerFull = this.gameObject.transform.Find("Timer");
		starsCounter = this.gameObject.transform.Find("StarsCounter");
		starsBG = this.gameObject.transform.Find("StarsEmpty");

		// Layout rule: child 0 holds the tower Image; if that has two or more children, its child
		// 0 is the gem and child 1 the action icon, otherwise its child 0 is the action icon and
		// gemaImg stays unset.
		towerImg = this.gameObject.transform.GetChild(0).GetComponent<Image>();
		if (towerImg.transform.childCount > 1)
		{
			gemaImg = towerImg.transform.GetChild(0).GetComponent<Image>();
			iconActionImg = towerImg.transform.GetChild(1).GetComponent<Image>();
		}
		else
		{
			iconActionImg = towerImg.transform.GetChild(0).GetComponent<Image>();
		}

		// Any estado below 2, including the default 0, becomes 1 and is shown at once.
		if (estado < 2)
		{
			estado = 1;
			setStatus();
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void setStatus()
	{
		// Lookups repeat Start's, so setStatus also works if called before Start has run.
		timerFull = this.gameObject.transform.Find("Timer");
		starsCounter = this.gameObject.transform.Find("StarsCounter");
		starsBG = this.gameObject.transform.Find("StarsEmpty");

		towerImg = this.gameObject.transform.GetChild(0).GetComponent<Image>();
		if (towerImg.transform.childCount > 1)
		{
			gemaImg = towerImg.transform.GetChild(0).GetComponent<Image>();
			iconActionImg = towerImg.transform.GetChild(1).GetComponent<Image>();
		}
		else
		{
			iconActionImg = towerImg.transform.GetChild(0).GetComponent<Image>();
		}


		if (estado == 1)
		{

			if (timerFull != null)
				timerFull.gameObject.SetActive(false);

			towerImg.enabled = false;


			starsCounter.gameObject.SetActive(false);
			starsBG.gameObject.SetActive(false);

			iconActionImg.gameObject.SetActive(true);
			// The shift is relative, so each call with estado 1 moves the icon a further 30 units
			// down.
			iconActionImg.transform.localPosition = new Vector3(iconActionImg.transform.localPosition.x, (iconActionImg.transform.localPosition.y - 30.0f));

			// Example: level 10 gives 10 % 5 == 0 and the gem tower; level 7 gives 2 and
			// torreNormal; level 0 also counts as a gem level.
			if (level % 5 == 0)
			{
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}
			else
			{
				towerImg.sprite = torreNormal;
				if (gemaImg != null)
					gemaImg.enabled = false;
			}
		}

		if (estado == 2)
		{

			towerImg.enabled = true;

			starsCounter.gameObject.SetActive(true);
			starsBG.gameObject.SetActive(true);

			iconActionImg.gameObject.SetActive(true);

			if (level % 5 == 0)
			{
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}
			else
			{
				towerImg.sprite = torreNormal;
			}
			Sprite spriteSword = Resources.Load("sword", typeof(Sprite)) as Sprite;
			iconActionImg.sprite = spriteSword;
		}

		if (estado == 3)
		{

			if (timerFull != null)
				timerFull.gameObject.SetActive(false);

			towerImg.enabled = true;

			starsCounter.gameObject.SetActive(true);
			starsBG.gameObject.SetActive(true);

			iconActionImg.gameObject.SetActive(true);

			if (level % 5 == 0)
			{
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}
			else
			{
				towerImg.sprite = torreNormal;
			}

			Sprite hammerSprite = Resources.Load("hammer", typeof(Sprite)) as Sprite;
			iconActionImg.sprite = hammerSprite;
			// Replaces the sprite chosen above, so state 3 always shows torreDestruida whatever
			// the level.
			towerImg.sprite = torreDestruida;
		}

		if (estado == 4)
		{

			if (timerFull != null)
				timerFull.gameObject.SetActive(true);

			towerImg.enabled = true;

			starsCounter.gameObject.SetActive(true);
			starsBG.gameObject.SetActive(true);

			// The icon is hidden, yet its sprite still becomes money_icon below; state 1
			// re-enables the icon without setting a sprite.
			iconActionImg.gameObject.SetActive(false);

			if (level % 5 == 0)
			{
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}
			else
			{
				towerImg.sprite = torreNormal;
			}

			Sprite hammerSprite = Resources.Load("money_icon", typeof(Sprite)) as Sprite;
			iconActionImg.sprite = hammerSprite;

		}

		if (estado == 5)
		{

			if (timerFull != null)
				timerFull.gameObject.SetActive(false);

			towerImg.enabled = true;

			starsCounter.gameObject.SetActive(true);
			starsBG.gameObject.SetActive(true);

			iconActionImg.gameObject.SetActive(false);

			if (level % 5 == 0)
			{
				towerImg.sprite = torreGemaSiguiente;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;
			}
			else
			{
				towerImg.sprite = torreSiguiente;
			}

		}

		if (estado == 6)
		{

			if (timerFull != null)
				timerFull.gameObject.SetActive(false);

			towerImg.enabled = true;

			starsCounter.gameObject.SetActive(true);
			starsBG.gameObject.SetActive(true);

			iconActionImg.gameObject.SetActive(false);

			// Only in this state does level 1 also count as a gem level.
			if (level % 5 == 0 || level == 1)
			{
				towerImg.sprite = torreGemaNormal;
				gemaImg.enabled = true;
				gemaImg.sprite = gema;

			}
			else
			{
				towerImg.sprite = torreNormal;
			}
		}
	}
}
