/*
 * Handles Escape and the pause panel's continue button using static flags shared with other
 * scripts; Cell and Field check permissionCollider before forwarding clicks. Opening pause
 * remembers the previous panel and hides the banner ad, and closing shows it again.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class InGameController : MonoBehaviour {
	public const int BannerAdType = 16;

	public static bool gameMode = false;

	public static bool gameOverMode = false;

	public GameObject PausePanel;
    public GameObject ppPanel;
    public GameObject SettingsPanel;
	
	public static bool permissionCollider = true;
	
	// Update is called once per frame
	void Update () {
		// Escape opens pause unless the game is over or settings are showing; with settings open
		// it closes them instead, and after game over it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape) && !gameOverMode && !SettingsPanel.activeSelf)
		{
			Panel lp = PanelHolder.Current;
			PanelHolder.Set(Panels.Pause);
			(PanelHolder.Current as PausePanel).LastPanel = lp;
			permissionCollider = false;
			Appodeal.hide(BannerAdType);
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && SettingsPanel.activeSelf)
		{
			SettingsPanel.SetActive(false);
			permissionCollider = true;
			Appodeal.show(BannerAdType);
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && gameOverMode)
		{
			return;
		}
		
	}
	
	public void PausePanelContinueBtn_Click()
	{
		// Before a game starts, continue returns to the prepare panel; otherwise it just hides
		// pause and shows the banner unless a skill caption is showing.
		if (!gameMode && !gameOverMode) {
			this.PausePanel.gameObject.SetActive(false);
			PanelHolder.Set(Panels.Prepare);
			Appodeal.show(BannerAdType);
			permissionCollider = true;
		}
        else if (gameMode)
        {
			this.PausePanel.gameObject.SetActive(false);
			permissionCollider = true;
            if (InGameLocalisation.textSkill == false) Appodeal.show(BannerAdType);
		}
        else if (gameOverMode)
        {
			this.PausePanel.gameObject.SetActive(false);
			permissionCollider = true;
            if (InGameLocalisation.textSkill == false) Appodeal.show(BannerAdType);
		}
	}
}
