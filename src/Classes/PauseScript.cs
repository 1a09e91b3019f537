/*
 * Switches the in-game overlay between its paused and running layouts. startPause shows only the
 * continue and quit buttons, moves each TransformXMove to its offXpos, hides the mission skip
 * buttons and the other gameplay objects, and disables the pixel-wall button. endPause shows the
 * normal buttons again, reactivates the gameplay objects and re-enables the pixel wall, hiding the
 * terms-gated objects when the terms are not accepted. Start calls endPause, so a scene opens in
 * the running layout.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
		public tk2dSprite menuButton;
		public tk2dSprite shopButton;
		public tk2dSprite againButton;
		public tk2dSprite continueButton;
		public TransformXMove[] transforms;
		public Transform[] missionSkipButton;
		public GameObject [] objectsNotInPause;
		public tk2dButton pixWall;
		public GameObject quitButton;
		public GameObject[] termsLocked = null;
		public GameObject[] onlyAndroidTermsLocked = null;

		public void startPause()
		{
				menuButton.gameObject.SetActive (false);
				againButton.gameObject.SetActive (false);
				shopButton.gameObject.SetActive (false);
				continueButton.gameObject.SetActive (true);
				quitButton.SetActive(true);
				for (int i=0;i<transforms.Length;i++) {
						// Moves by the difference so that x ends up at offXpos.
						transforms [i].transform.Translate (transforms [i].offXpos - transforms [i].transform.localPosition.x, 0, 0);
				}
				for (int i=0;i<missionSkipButton.Length;i++) {
						missionSkipButton [i].gameObject.SetActive (false);
				}
				for (int i=0; i<objectsNotInPause.Length; i++) {
					objectsNotInPause[i].SetActive(false);
				}
				pixWall.enabled =false;
		}

		public void endPause(float speed = 0, bool off = false)
		{
				menuButton.gameObject.SetActive (true);
				againButton.gameObject.SetActive (true);
				shopButton.gameObject.SetActive (true);
				continueButton.gameObject.SetActive (false);
				quitButton.SetActive(false);
				for (int i=0; i<objectsNotInPause.Length; i++) {
					// Every object is reactivated except the one at index 4, which is kept hidden.
					objectsNotInPause[i].SetActive( i != 4);
				}
				if (!MenuManager.TermsOK) {
			// Starts at index 2, so the first two terms-locked objects are left as they are.
			for(int i=2;i< termsLocked.Length;i++)
			{
				termsLocked[i].gameObject.SetActive(false);
			}
			for(int i=0;i< onlyAndroidTermsLocked.Length;i++)
			{
						onlyAndroidTermsLocked[i].SetActive(false);
			}
				} 
				pixWall.enabled =true;
		}

		// Use this for initialization
		void Start () {
				endPause ();
		}
	
		// Update is called once per frame
		void Update () {
	
		}
}
