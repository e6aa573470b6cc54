/*
 * Plays interface sounds through AudioSources taken from an ObjectPooler on the same GameObject.
 * Every named method forwards its clip to PlaySFX at volume and pitch 1. PlaySFX sets up and plays
 * the pooled source, and a coroutine then switches its GameObject off once the clip's length has
 * passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSoundManager : Singleton<MapSoundManager> {

	public AudioClip openWindowClip;
	public AudioClip buttonSound;
	public AudioClip buySound;
    public AudioClip buyMoreSound;
    public AudioClip movingSound;
    public AudioClip closeSound;
	public AudioClip boxOpenSound;
	public AudioClip calimGiftSound;

	private AudioSource audioSource;

	private ObjectPooler sFXPooler;

	public override void SingletonAwake()
	{
		audioSource = Camera.main.GetComponent <AudioSource>();
		sFXPooler = GetComponent<ObjectPooler>();
	}

	public void PlaySFX(AudioClip clip, float volume = 1f, float pitch = 1f)
	{
		AudioSource source = sFXPooler.GetObject<AudioSource>(true);

		source.pitch = pitch;
		source.volume = volume;
		source.clip = clip;
		source.Play();

		StartCoroutine(DisableSourceDelay(source));
	}

	IEnumerator DisableSourceDelay(AudioSource source)
	{
		// WaitForSeconds counts scaled time, so a lower Time.timeScale keeps the source active
		// longer; a null clip throws here when its length is read.
		yield return new WaitForSeconds(source.clip.length);
		source.gameObject.SetActive(false);
	}
    public void playSoundClick()
    {
        PlaySFX(buttonSound, 1f, 1f);
    }
	public void playSoundBuy()
	{
		PlaySFX(buySound, 1f, 1f);
	}
    public void playSoundBuyMoreCoins()
    {
        PlaySFX(buyMoreSound, 1f, 1f);
    }
	public void claim(){
		PlaySFX(calimGiftSound, 1f, 1f);
	}

	public void boxOpen(){
		PlaySFX(boxOpenSound, 1f, 1f);
	}

    public void movingWindow()
    {
        PlaySFX(movingSound, 1f, 1f);
    }

    public void PlayCloseWindow()
    {
        PlaySFX(closeSound, 1f,1f);
    }

    public void PlayOpenWindow(){
		PlaySFX(openWindowClip, 1f,1f);
	}
}
