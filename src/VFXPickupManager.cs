/*
 * Shows and hides the reward pickup screen. ClaimGifts fades in every enabled button together with
 * its child images and text. It then plays the prize sound at the main camera, shows the optional
 * background panel, and passes each coin gift's coin index, followed by the whole gift list, to
 * the power-up controller. PutAway runs the same steps in reverse with shorter fades and lets the
 * controller put its display away. The second button can be shown or hidden on its own for the
 * better-rewards option.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///
/// Pickup manager, handles UI interface when collecting items from facebook gift or a cloud.
///
public class VFXPickupManager : MonoBehaviour
{

	public enum TypeOfPresent
	{
		Varita = 0,
		Avion = 1,
		Taladro = 2,
		TNT = 3,
		Unicornio = 4,
		FlechasBombas = 5,
		CincoMovimientos = 6,
		Escudo = 7,
		Monedas = 8,
		VidasInfinitas = 9
	}

	[SerializeField]
	private GameObject BackGroundPanel;
	[SerializeField]
	private UnlimitedPowerUpController powerUpController;
	[SerializeField]
	private AudioClip getPrizeAudio;
	[SerializeField]
	private CurveAnimation coinFollower;

	[SerializeField]
	private bool useButtons;

	[SerializeField]
	private Image[] buttons;


	///
	/// Collects the present type of every gift into an array.
	///
	private GiftsManager.TypeOfPresent[] ConvertListToEnum(System.Collections.Generic.List<GiftsManager.Gift> gifts)
	{
		GiftsManager.TypeOfPresent[] presents = new GiftsManager.TypeOfPresent[gifts.Count];
		for(int i=0; i<gifts.Count; i++)
			presents[i] = gifts[i].type;
		return presents;
	}

	#region _______ Focused

	///
	/// Called from the claim button, or automatically from the gift manager.
	///
	/// <param name="gifts">Gifts to present.</param>
	public void ClaimGifts(System.Collections.Generic.List<GiftsManager.Gift> gifts)
	{
		if (useButtons) 
		{
			foreach (Image button in buttons) 
			{
				if (button.enabled) 
				{
					button.DOFade (1f, 0.4f).SetEase (Ease.OutCubic);
					// GetComponentsInChildren also returns the button's own Image, so this loop
					// gives the button a second, identical fade.
					Image[] thisImages = button.gameObject.GetComponentsInChildren<Image> ();
					foreach (Image image in thisImages) {
						image.DOFade (1f, 0.4f).SetEase (Ease.OutCubic);
					}
					// Each enabled button is expected to have a Text child here.
					button.GetComponentInChildren<Text> ().DOFade (1f, 0.4f).SetEase (Ease.OutCubic);
				}
			}
		}
		AudioSource.PlayClipAtPoint(getPrizeAudio, Camera.main.transform.position);
		if(BackGroundPanel!=null)
			BackGroundPanel.SetActive(true);
		//gift data retrieval

		var presents = ConvertListToEnum(gifts);

		// Every coin gift sets the coin index, so with two coin gifts the later one in the list is
		// applied last.
		for(int i=0; i<gifts.Count; i++)
		{
			if(gifts[i].type == GiftsManager.TypeOfPresent.Monedas)
			{
				powerUpController.ChangeCoin(gifts[i].CoinIndex);
			}
		}
		powerUpController.PopulateCircle(gifts);
	}

	public void DeactivateBetterRewards()
	{
		// This needs at least two buttons, and it works whether or not useButtons is set.
		buttons [1].gameObject.SetActive (false);
	}

	public void ActivateBetterRewards()
	{
		buttons [1].gameObject.SetActive (true);
	}

	///
	/// Factoring code for put away animation.
	/// 
	[ContextMenu("PutAway")]
	public void PutAway()
	{
		if (useButtons) 
		{
			foreach (Image button in buttons) 
			{
				if (button.enabled) 
				{
					button.DOFade (0f, 0.3f).SetEase (Ease.OutCubic);
					Image[] thisImages = button.gameObject.GetComponentsInChildren<Image> ();
					foreach (Image image in thisImages) {
						image.DOFade (0f, 0.2f).SetEase (Ease.OutCubic);
					}
					button.GetComponentInChildren<Text> ().DOFade (0f, 0.2f).SetEase (Ease.OutCubic);
				}
			}
		}
		if(BackGroundPanel!=null)
			BackGroundPanel.SetActive(false);

		powerUpController.PutAway();
	}
	#endregion
}
