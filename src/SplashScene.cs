using System.Collections;
using UnityEngine;

public class SplashScene : MonoBehaviour {

	public GameObject engLogo;
	public GameObject ruLogo;
	
	
	void Start () {
		// Russian, Belarusian and Ukrainian systems get the Russian logo; every other language
		// gets the English one.
		if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian)
		{
			ruLogo.SetActive(true);
		}
		else 
		{
			engLogo.SetActive(true);
		}

		//do precaching
		precacheSound ();
		precacheVibro ();

		StartCoroutine(WaitNDLoadNextLevel());
	}

	IEnumerator WaitNDLoadNextLevel()
	{
		// The logo stays for a fixed three seconds before the main scene loads.
		yield return new WaitForSeconds(3);
		Application.LoadLevel("MainScene");
	}
	
	
	void precacheSound () {
		// Stored 1 means off and 2 means on, as SettingsBtn saves them; any other value, including a
		// missing key, leaves the current flag unchanged.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			SoundScript._voiceOnOff = false;
		} else if (PlayerPrefs.GetInt ("Sound") == 2){
			SoundScript._voiceOnOff = true;
		}
	}
	
	void precacheVibro () {
		if (PlayerPrefs.GetInt ("Vibro") == 1) {
			Vibration._vibroOnOff = false;
		} else if (PlayerPrefs.GetInt ("Vibro") == 2){
			Vibration._vibroOnOff = true;
		}
	}


}
