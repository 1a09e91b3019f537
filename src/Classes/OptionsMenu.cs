/*
 * Drives the options screen. preparDraw wires each row of SensitivityButton toggles to this menu
 * with an index and a callback, highlights the entry that matches the stored setting and refreshes
 * the login captions. Each callback ignores clicks the scroller disallows, moves the highlight
 * from the old entry to the new one and writes the choice into StatsManager or MenuManager. When
 * the terms are not accepted, Start hides the terms-gated entries and shifts the rest up.
 * backToMain saves preferences and returns to the main or end-game menu, as mainMenu selects.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {
	public StatsManager stats;

	public MenuManager menuManager;
	public EluaScreen about;
	public SensitivityButton[] sensityvityButtons;
	public SensitivityButton[] sfxButtons;
	public SensitivityButton[] musicButtons;
	public SensitivityButton[] controlButtons;
	public SensitivityButton[] notificationsButton;
	public MenuScroller scroller;
	public tk2dTextMesh sensitivityCaption;
	public tk2dSprite sensitivityBG;
	public tk2dTextMesh facebookButton;
	public tk2dTextMesh tutorialButtonText;
	public GameObject resetProgresButton;
	public GameObject socialNotificationsBG;
	public Transform[] moveUp;
	public Transform facebookButtonTransform;
	public bool mainMenu = true;
	
	/// <summary>
	/// Every option callback returns early when this is false.
	/// </summary>
	public bool allowClick
	{
		get
		{
			return scroller.allowClick;
		}
	}
	
	public delegate void ButtonFunction(int num);

	public static OptionsMenu _instance = null;
	// Use this for initialization
	void Start () {
		// moveUp[3] is the game-services login entry; its click message is set here and its
		// caption in updatePlayGameServicesButton.
		moveUp[3].GetComponent<tk2dButton>().messageName = "playGameServicesLoginOut";
		if(!MenuManager.TermsOK)
		{
			moveUp[3].gameObject.SetActive(false);
		}
		if (!MenuManager.TermsOK) {
			socialNotificationsBG.gameObject.SetActive (false);
			// Each entry in moveUp shifts up 175 units to close the gap left by the hidden
			// notifications panel, and the scroller's top limit is changed to match.
			for(int i=0;i<moveUp.Length;i++)
			{
				moveUp[i].Translate(0, 175, 0);
			}
			scroller.topDiff = -500;
		}
		// The instance is kept in a static field.
		_instance = this;
		Debug.LogFormat("TERMS urls:\n{0}\n{1}\n{2}", Terms.urlForEULA(), Terms.urlForTOS(), Terms.urlForPrivacyPolicy());
		Debug.LogFormat("TERMS texts:\n{0}\n{1}\n{2}", Terms.textForEULAButton(), Terms.textForTOSButton(), Terms.textForPrivacyPolicyButton());
	}

	public void updatePlayGameServicesButton()
	{
		// The caption follows the last authentication result stored in StatsManager.
		if (StatsManager.gameServicesAutenticateResult) {
			moveUp [3].GetChild (0).GetComponent<tk2dTextMesh> ().text = "GPGS_LOGOUT";
		} else {
			moveUp [3].GetChild (0).GetComponent<tk2dTextMesh> ().text = "GPGS_LOGIN";
		}
		moveUp [3].GetChild (0).GetComponent<tk2dTextMesh> ().Commit ();
	}

	public void updateFacebookButton()
	{
		// Without accepted terms the caption is left unchanged.
		if(MenuManager.TermsOK)
		if (FacebookAndroid.isSessionValid ()) {
			facebookButton.text = "FACEBOOK_LOGOUTBUTTON";
			facebookButton.Commit ();
		}else
		{
			facebookButton.text = "FACEBOOK_LOGINBUTTON";
			facebookButton.Commit ();
		}
	}

	public void preparDraw()
	{
		for(int i=0;i<sensityvityButtons.Length;i++)
		{
			sensityvityButtons[i].optionMenu = this;
			sensityvityButtons[i].num = i;
			// Only the entry whose index equals the stored setting is highlighted; the control and
			// notification rows map their bool to index 1 for true and 0 for false.
			sensityvityButtons[i].setActibe(i == stats.sensitivitySet); 
			sensityvityButtons[i].callback = changeSensityvityButtonActive;
		}
		for(int i=0;i<musicButtons.Length;i++)
		{
			musicButtons[i].optionMenu = this;
			musicButtons[i].num = i;
			musicButtons[i].setActibe(i == stats.musicSet); 
			musicButtons[i].callback = changeMusic;
		}
		for(int i=0;i<sfxButtons.Length;i++)
		{
			sfxButtons[i].optionMenu = this;
			sfxButtons[i].num = i;
			sfxButtons[i].setActibe(i == StatsManager.sfxSet); 
			sfxButtons[i].callback = changeSFX;
		}
		for(int i=0;i<controlButtons.Length;i++)
		{
			
			controlButtons[i].optionMenu = this;
			controlButtons[i].num = i;
			controlButtons[i].setActibe(i == (stats.controlSet? 1 : 0)); 
			controlButtons[i].callback = controlChange;
		}
		for(int i=0;i<notificationsButton.Length;i++)
		{
			
			notificationsButton[i].optionMenu = this;
			notificationsButton[i].num = i;
			notificationsButton[i].setActibe(i == (menuManager.socialNotification? 1 : 0));
			notificationsButton[i].callback = notificationButtonSwitch;
		}

			updateFacebookButton ();
			updatePlayGameServicesButton();
		menuManager.optionsMenu.GetComponent<OptionsMenu> ().tutorialButtonText.text = "RESET_TUTORIAL";
		menuManager.optionsMenu.GetComponent<OptionsMenu> ().tutorialButtonText.Commit ();
		resetProgresButton.SetActive (false);
		// Runs after the sensitivity row is set up so the control mode can grey it out.
		disableSensitivitySwitch (stats.controlSet);
		scroller.resetPos ();
	}

	public void showTOS()
	{
		Application.OpenURL ("https://legal.example/legalapp/WEBTERMS/US/" + getCode () + "/PC/");
	}

	/// <summary>
	/// Picks the language code for the legal pages from the current interface language; any
	/// language not listed gets "en".
	/// </summary>
	private string getCode()
	{
		switch (Language.CurrentLanguage()) {
		case LanguageCode.FR:
			return "fr";
		case LanguageCode.DE:
			return "de";
		case LanguageCode.IT:
			return "it";
		case LanguageCode.ES:
			return "es";
		case LanguageCode.PT:
			return "br";
		case LanguageCode.JA:
			return "ja";
		case LanguageCode.KO:
			return "ko";
		case LanguageCode.ZH:
			return "sc";
		case LanguageCode.ZZ:
			return "tc";
		default:
			return "en";
		}
	}

	public void showPP()
	{
		Application.OpenURL ("https://legal.example/legalapp/WEBPRIVACY/US/" + getCode () + "/PC/");
	}

	public void showEula()
	{
		Application.OpenURL ("http://legal.example/legalapp/mobileeula/US/" + getCode () + "/GM/");
	}
	
	public void show()
	{
		// The about screen opens only while a click is allowed.
		if (scroller.allowClick) {
						about.gameObject.SetActive (true);
				}
	}

	/// <summary>
	/// When active is true, no sensitivity entry is highlighted or clickable, and the caption and
	/// background fade to low alpha. Otherwise the stored entry is highlighted, and only the other
	/// entries accept clicks.
	/// </summary>
	public void disableSensitivitySwitch(bool active)
	{
		for(int i=0;i<sensityvityButtons.Length;i++)
		{
			sensityvityButtons[i].setActibe(i == stats.sensitivitySet && !active);
			sensityvityButtons[i].GetComponent<tk2dButton>().enabled = (!active && i != stats.sensitivitySet);
		}
		if (active) {
			Color cc = sensitivityCaption.color;
			cc.a = 0.1f;
			sensitivityCaption.color = cc;
			sensitivityCaption.Commit ();
			cc = sensitivityBG.color;
			cc.a = 0.15f;
			sensitivityBG.color = cc;

		} else {
			Color cc = sensitivityCaption.color;
			cc.a = 1f;
			sensitivityCaption.color = cc;
			sensitivityCaption.Commit ();
			cc = sensitivityBG.color;
			cc.a = 1f;
			sensitivityBG.color = cc;
		}
	}

	public void controlChange(int off)
	{
		if (!allowClick)
						return;
		// Turns off the highlight of the old mode's entry; off 1 sets the mode to true.
		int stat = stats.controlSet ? 1 : 0;
		controlButtons [stat].setActibe (false);
		stats.controlSet = off == 1;
		controlButtons [off].setActibe (true);
		disableSensitivitySwitch (stats.controlSet);
	}

	public void changeMusic(int off)
	{
		if (!allowClick)
						return;
		musicButtons[stats.musicSet].setActibe(false);
		stats.musicSet = off;
		musicButtons[stats.musicSet].setActibe(true);
		// Setting 0 stops the music; any other setting restarts the menu music after 0.25 s.
		if (off == 0) {
			stats.GetComponent<AudioSource> ().Stop ();
				} else {
			stats.GetComponent<AudioSource> ().clip = stats.audioPlay.getMenuMusic();
			stats.GetComponent<AudioSource> ().PlayDelayed(0.25f);
				}
	}

	 public void notificationButtonSwitch(int num)
	{
		if (!allowClick)
						return;
		// opac is the other button of the pair: 1 when num is 0 and 0 when num is 1.
		int opac = (num + 1) % 2;
		notificationsButton [opac].setActibe(false);
		notificationsButton [num].setActibe(true);
		// Choosing the state that is already set only redraws the highlights.
		if ((menuManager.socialNotification && num == 1) || (!menuManager.socialNotification && num == 0))
			return;
		if (num == 0) {
			menuManager.socialNotification = false;
			// With terms accepted, the token moves between empty and "a" as notifications are
			// turned off and on; any other token is kept.
			if(MenuManager.TermsOK && menuManager.token == string.Empty)
			{
				menuManager.token = "a";
			}
		} else {
			menuManager.socialNotification = true;
			if(MenuManager.TermsOK && menuManager.token == "a")
			{
				menuManager.token = string.Empty;
			}
		}
	}

	public void changeSFX(int off)
	{
		if (!allowClick)
						return;
		sfxButtons[StatsManager.sfxSet].setActibe(false);
		StatsManager.sfxSet = off;
		sfxButtons[StatsManager.sfxSet].setActibe(true);
	}

	public void changeSensityvityButtonActive(int newSelectedButton) {
		if (!allowClick)
						return;
		sensityvityButtons[stats.sensitivitySet].setActibe(false);
		stats.sensitivitySet = newSelectedButton;
		sensityvityButtons[stats.sensitivitySet].setActibe(true);
	}

	public void backToMain()
	{
		// Preferences are saved before the menu is left.
		stats.savePrefs (true);
		if (mainMenu) {
			menuManager.initMainmenu();
				} else {
			    menuManager.initEndGameMenu();
				}
	}


}
