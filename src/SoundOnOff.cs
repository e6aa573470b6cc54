/*
 * Toggles the global audio pause and the music through two buttons, showing the nosound and
 * nomusic markers while each is off. Sound state is saved to the PlayerPrefs key SoundOff and
 * applied in Start. Music state is read from MusicOff, but onMusic writes no preference itself.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour 
{
	private bool desactiveAudio;
	private bool desactiveMusica;
	public GameObject nosound;
	public GameObject nomusic;

	// Use this for initialization
	void Start () 
	{
		// A value of 1 pauses the listener and 2 resumes it. An unset key reads as 0 and keeps
		// whatever pause state is already in effect.
		if(PlayerPrefs.GetInt("SoundOff")==1)
			AudioListener.pause = true;
		else if(PlayerPrefs.GetInt("SoundOff")==2)
			AudioListener.pause = false;

		if(AudioListener.pause==true) 
		{
			desactiveAudio = true;
			nosound.SetActive(true);
		}
		else
		{
			desactiveAudio = false;
			nosound.SetActive(false);

		}

		desactiveMusica = PlayerPrefs.GetInt("MusicOff")==1;
		if(PlayerPrefs.GetInt("MusicOff")==1)
			nomusic.SetActive(true);
		else
			nomusic.SetActive(false);

	}

	// Update is called once per frame
	void Update () {

	}

	public void onSound()
	{
		if(desactiveAudio!=true)
		{
			AudioListener.pause = true;
			GameControll.instance.gameSound = false;
			desactiveAudio = true;
			nosound.SetActive(true);
			PlayerPrefs.SetInt("SoundOff",1);
		}
		else
		{
			AudioListener.pause = false;
			GameControll.instance.gameSound = true;
			desactiveAudio = false;
			nosound.SetActive(false);
			PlayerPrefs.SetInt("SoundOff",2);
		}
	}
	public void onMusic()
	{
		
		if(desactiveMusica!=true)
		{
			GameControll.instance.disableMusic();
			desactiveMusica = true;
			nomusic.SetActive(true);
		}
		else
		{
			GameControll.instance.enableMusic();
			desactiveMusica = false;
			nomusic.SetActive(false);
		}
	}
}
