/*
 * Counts sessions in the PlayerPrefs key Rate and shows the rating panel on every third one. It
 * stops once Rated is yes, which Yes stores before opening the store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateGamePlusLocalisation : MonoBehaviour {
	
	
	public Text rategamePlox;
	public Text btnYes;
	public Text btnNo;
	public static bool onetimeCheck = true;
	
	private int rateCheck;
	private string ratedONot;
	
	public GameObject RateGamePanel;
	
	
	
	// Use this for initialization
	void Awake () {

		rategamePlox.text = Localisation.GetString("RateGamePLOX"); 
		btnYes.text = Localisation.GetString("Yes");
		btnNo.text = Localisation.GetString("No");

		rateCheck = PlayerPrefs.GetInt("Rate");
		ratedONot = PlayerPrefs.GetString("Rated");

	}
	
	public void startScript (){
		if (onetimeCheck == true) {
			checkRate ();
		}
		
	}
	
	
	void checkRate (){
		// The static flag allows one increment per process. A missing key reads as 0, so a stored
		// 5 becomes 6 and shows the panel.
		onetimeCheck = false;
		
		rateCheck = rateCheck + 1;
		PlayerPrefs.SetInt ("Rate",  rateCheck);
		
		if (rateCheck % 3 == 0) {
			if (ratedONot != "yes") {
				RateGamePanel.SetActive (true);
			}
		} 
		
	}
	
	public void YesButton (){
		
		PlayerPrefs.SetString ("Rated",  "yes");
		Application.OpenURL("market://details?id=com.examplestudio.seabattle"); 
	}
	
	public void NoButton (){
		RateGamePanel.SetActive (false);
	}
}
