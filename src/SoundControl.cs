/*
 * Keeps the audio switch in PlayerPrefs, where AudioEnabled holds on or off and RunningTime marks
 * an earlier run; Game clears RunningTime on quit. A first run forces audio on, while a later run
 * with audio saved off disables the AudioSource on the Game and ThinYoddle objects and shows the
 * Off sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour 
{
	public GameObject Game;
	public GameObject ThinYoddle;
	public GameObject On;
	public GameObject Off;


	private void Start () 
	{
		
		if(PlayerPrefs.GetInt("RunningTime") == 1)
		{
			if(PlayerPrefs.GetInt("AudioEnabled") == 0)
			{
				this.Game.GetComponent<AudioSource>().enabled = false;
				ThinYoddle.GetComponent<AudioSource>().enabled = false;
				GetComponent<Image>().sprite = Off.GetComponent<Image>().sprite;
				
			}
		}
		else
		{
			PlayerPrefs.SetInt("AudioEnabled",1);
			PlayerPrefs.SetInt("RunningTime",1);
			GetComponent<Image>().sprite = On.GetComponent<Image>().sprite;
		}
	}

	public void changeSoundState()
	{
		if(PlayerPrefs.GetInt("AudioEnabled") == 1)
		{
			PlayerPrefs.SetInt("AudioEnabled",0);
			this.Game.GetComponent<AudioSource>().enabled = false;
			ThinYoddle.GetComponent<AudioSource>().enabled = false;

			GetComponent<Image>().sprite = Off.GetComponent<Image>().sprite;
		}
		else
		{
			PlayerPrefs.SetInt("AudioEnabled",1);
			this.Game.GetComponent<AudioSource>().enabled = true;
			ThinYoddle.GetComponent<AudioSource>().enabled = true;

			GetComponent<Image>().sprite = On.GetComponent<Image>().sprite;

		}
	}
}
