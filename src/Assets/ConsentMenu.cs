/*
 * Runs a consent dialog. show scales the button labels per language, hides the cancel button and
 * centers OK after a fixed cutoff date, and clears the checkbox. accept proceeds only when the box
 * is checked; otherwise it starts a 1.5 s highlight animation that Update advances through
 * updateAnim. Both accept and cancel store the choice in stats, save, hide the dialog and call
 * tryActiveOffers.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class ConsentMenu : MonoBehaviour
{
	private const float animDuration = 1.5f;
	
	public StatsManager stats;
	public GameObject checker;
	public tk2dSprite highlighter;
	public tk2dTextMesh checkText;
	public tk2dTextMesh cancelText;
	public tk2dTextMesh okText;
	public GameObject noButton;
	public Transform okButton;
	
	private bool passDate {
		get { return DateTime.Now > new DateTime(2017, 5, 17); }
	}
	
	private bool checkedButton = false;
	private bool animCheck = false;
	private float animTime;
	private bool pass;

	public void show(){
		
		Vector3 okScale = Vector3.one;
		Vector3 cancelScale = new Vector3(0.8f, 0.8f, 1f);
		if(Language.CurrentLanguage() == LanguageCode.FR){
			okScale.x = okScale.y = 0.75f;
			cancelScale.x = cancelScale.y = 0.6f;
		}else if(Language.CurrentLanguage() == LanguageCode.DE){
			okScale.x = okScale.y = 0.75f;
			cancelScale.x = cancelScale.y = 0.75f;
		}else if(Language.CurrentLanguage() == LanguageCode.ES || Language.CurrentLanguage() == LanguageCode.IT || Language.CurrentLanguage() == LanguageCode.PT){
			okScale.x = okScale.y = 0.8f;
		}
		
		// The cutoff is checked once, when the dialog opens.
		pass = passDate;
		okText.scale = okScale;
		if(pass){
			noButton.SetActive(false);
			Vector3 p = okButton.localPosition;
			p.x = 0f;
			okButton.localPosition = p;
		}else{
			cancelText.scale = cancelScale;
		}
		
		checkedButton = false;
		updateCheck();
		gameObject.SetActive(true);
	}
	
	private void updateCheck(){
		checker.SetActive(checkedButton);
		// Unchecking or checking the box also stops any running highlight and restores the label.
		animCheck = false;
		highlighter.gameObject.SetActive(false);
		checkText.color = Color.white;
	}
	
	public void checkClicked(){
		checkedButton = !checkedButton;
		updateCheck();
	}
	
	public void showTOS(){
		Application.OpenURL("http://www.gamestudio.example/tos");
	}
	
	public void showPP(){
		Application.OpenURL("http://www.gamestudio.example/privacy-policy");
	}
	
	public void accept(){
		if(!checkedButton){
			animTime = 0f;
			updateAnim();
			animCheck = true;
			return;
		}
		
		stats.acceptedMigration = true;
		stats.savePrefs(true);
		gameObject.SetActive(false);
		stats.menuManager.tryActiveOffers();
	}
	
	public void cancel(){
		stats.acceptedMigration = false;
		stats.savePrefs(true);
		gameObject.SetActive(false);
		stats.menuManager.tryActiveOffers();
	}
	
	private void updateAnim(){
		// This gives steps 0-7 across the animation; for example, animTime 0.2 gives step 1. Steps
		// 0-6 alternate between [1,1] and [0,1], and step 7 is white.
		int color = Mathf.FloorToInt(animTime / animDuration * 8f);
		Color c = Color.white;
		if(color < 7){
			c = ColorManager.coloredColor[(color + 1)%2, 1];
		}
		checkText.color = c;
		checkText.nonRecomputeCommit();
		
		// size runs from 0 to 6 over the duration, so the scale shrinks from 30 at size 0 to 5 at
		// size 3. The highlighter is visible only while size < 3, which covers the first 0.75 s.
		float size = animTime / animDuration * 6f;
		float s = 30f - 25f * (size/3f);
		highlighter.scale = new Vector3(s, s, 1f);
		c = highlighter.color;
		// The thresholds make alpha rise and fall between 0.5 and 1 three times: 0.5 at size 0, 1
		// at 0.5, 0.5 at 1, 1 at 1.5, 0.5 at 2, 1 at 2.5 and 0.5 at 3.
		if(size <= 0.5f){
			c.a = (size) + 0.5f;
		}else if(size <= 1f){
			c.a = (animDuration - size);
		}else if(size <= animDuration){
			c.a = (size) - 0.5f;
		}else if(size <= 2f){
			c.a = 2.5f - size;
		}else if(size <= 2.5f){
			c.a = size - animDuration;
		}else{
			c.a = 3.5f - size;
		}
		highlighter.colorSafe = c;
		highlighter.gameObject.SetActive(size < 3f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(animCheck){
			animTime += Time.deltaTime;
			// At the end of the animation the highlighter is hidden and the label returns to
			// white.
			if(animTime > animDuration){
				animCheck = false;
				highlighter.gameObject.SetActive(false);
				checkText.color = Color.white;
				checkText.Commit();
			}else{
				updateAnim();
			}
		}
	}
}
