/*
 * Runs the end-of-run screen each frame while the player is dead, showing at most one pending
 * reminder, tutorial or prompt dialog at a time before letting the mission manager update.
 * startMissionUpdate is a countdown gate for the lower chain: a dialog sets it to float.MaxValue,
 * and the dialog's close callback sets it to 0.25 or 0.5 seconds, after which the next candidate
 * in the if-else chain is checked. Once someTutorialShowed is set, none of the tutorial-style
 * branches run again. Apart from the dialogs, the end screen also reshows a ticker on a timer.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public partial class StatsManager : MonoBehaviour
{
	void Update ()
	{
		// Nothing here runs during a run; the whole method only serves the post-death screens.
		if (menuManager.gameManager.alive)
			return;
		// Shape, hat and bonus reminders come before everything below, but only while the mission
		// animation background is hidden, and each one returns early. showShapeDialog must be
		// above 0, while hats and bonuses accept index 0.
		if (!missionAnimBG.gameObject.activeSelf) {
			if (menuManager.activeMenu == MenuManager.menus.endGameMenu && showShapeDialog > 0) {
				if (!dialog.gameObject.activeSelf) {
					dialog.initShapeReminder (showShapeDialog, string.Empty);
				}
				return;
			} else if (menuManager.activeMenu == MenuManager.menus.endGameMenu && showHatDialog >= 0) {
				if (!dialog.gameObject.activeSelf) {
					dialog.initHatReminder (showHatDialog, string.Empty);
				}
				return;
			} else if (menuManager.activeMenu == MenuManager.menus.endGameMenu && showBonusDialog >= 0) {
				if (!dialog.gameObject.activeSelf) {
					dialog.initUpgradeReminder (showBonusDialog, string.Empty);
				}
				return;
			}
		}
		// A negative countdown opens the gate; otherwise the else branch at the bottom lowers it
		// by frame time.
		if (startMissionUpdate < 0f) {
			if (menuManager.activeMenu == MenuManager.menus.endGameMenu) {
				if (showMegatoken) {
					if (!dialog.gameObject.activeSelf) {
						dialog.initDialogMenuTutorial (Language.Get ("MEGATOKEN"), Language.Get ("MEGATOKEN_TXT"), Language.Get ("COOL"), MenuManager.menus.megaToken, delegate (int num, string str) {
							showMegatoken = false;
							startMissionUpdate = 0.25f;
						});
					}
					return;
				} else if (showTierRemind && !missionManager.startMissionUpdating && !missionAnimBG.gameObject.activeSelf) {	
					if (!dialog.gameObject.activeSelf) {
						int tierNum = menuManager.pixelWallMenu.GetComponent<PixelWallMenu> ().getLevel ();
						if (tierNum >= 1) {
							double money = 0;
							// Adds the reward of each tier from the first unclaimed one up to but
							// not including tierNum; for example, tearClaimed 1 and tierNum 3 add
							// tearsData[1] and tearsData[2].
							for (int i = leaderbordsBG.GetComponent<FacebookLeaderboards> ().data [leaderbordsBG.GetComponent<FacebookLeaderboards> ().meIndex].tearClaimed; i < tierNum; i++) {
								money += menuManager.pixelWallMenu.GetComponent<PixelWallMenu> ().tearsData [i].rewrd;
							}

							dialog.initGlobalwallRemind (menuManager.pixelWallMenu.GetComponent<PixelWallMenu> ().tearsData [tierNum - 1].limit, money, goToGlobalpixelwall, delegate(int num, string str) {
								showTierRemind = false;
								startMissionUpdate = 0.25f;
							}, gainCoinMultiplier);
							leaderbordsBG.GetComponent<FacebookLeaderboards> ().tierSee = tierNum;
						} else {
							showTierRemind = false;
						}
					}
					return;
				} else if (((pixelTutorialLimitRuns [0] == deathCounter && pixelTutorialLimitPixels [0] > highPixelScore) || (pixelTutorialLimitRuns [1] == deathCounter && pixelTutorialLimitPixels [1] > highPixelScore)) && !someTutorialShowed) {
					// float.MaxValue keeps the gate shut until the dialog callback reopens it.
					startMissionUpdate = float.MaxValue;
					dialog.initDialogW2 (Language.Get ("ENDSCREEN_PAINT_TUTORIAL"), Language.Get ("ENDSCREEN_TUTORIAL_TITLE"), Language.Get ("KNOW"), delegate(int num, string str) {
						startMissionUpdate = 0.5f;
					}, 1);
					someTutorialShowed = true;
				} else if (smallScoreInLine >= deathLimit && !sensitivityDialogShowed && !someTutorialShowed && !missionAnimBG.gameObject.activeSelf) {
					startMissionUpdate = float.MaxValue;
					smallScoreInLine = 0;
					dialog.initDialog (Language.Get ("ENDSCREEN_DIE_TOO_QUICKY"), Language.Get ("MAIN_MENU_OPTIONS"), Language.Get ("NOPE"), goToOptions, 1, string.Empty, goToOptions, 0, string.Empty, -3);
					someTutorialShowed = true;
				} else if (megapixelDialogShow && !someTutorialShowed) {
					startMissionUpdate = float.MaxValue;
					dialog.initDialogW2 (Language.Get ("ENDSCREEN_MEGAPIXEL_TUTORIAL"), Language.Get ("ENDSCREEN_TUTORIAL_TITLE"), Language.Get ("KNOW"), delegate(int num, string str) {
						startMissionUpdate = 0.5f;
					});
					megapixelDialogShow = false;
					runsWithoutMegapixel = 0;
					someTutorialShowed = true;
				} else if (!someTutorialShowed && showFBdialog && MenuManager.TermsOK) {
					startMissionUpdate = float.MaxValue;
					// Players already connected skip the prompt and go straight to
					// showFBConnectDialog(0).
					if (anyConnectedToFB) {
						showFBConnectDialog (0);
					} else {
						dialog.initDialog (Language.Get ("FB_CONNECT_DIALOG"), Language.Get ("CONNECT"), Language.Get ("LATER"), showFBConnectDialog, 0, string.Empty, delegate(int num, string str) {
							startMissionUpdate = 0.5f;
						}, 0, string.Empty, -50);
					}
					someTutorialShowed = true;
					showFBdialog = false;
					fbDialogShowed = true;
				} else {
					// Waits while any dialog is open, so neither the mission update nor the
					// last-week dialog overlaps it.
					if (dialog.gameObject.activeSelf)
						return;
					if (!someTutorialShowed && leaderbordsBG.GetComponent<FacebookLeaderboards> ().showedMask < 5 && !missionManager.startMissionUpdating && MenuManager.TermsOK) {
						// The return value tells whether a dialog took this turn; the mission
						// update only runs if none did.
						someTutorialShowed = leaderbordsBG.GetComponent<FacebookLeaderboards> ().showLastWeekDialog (8);
						if (!someTutorialShowed) {
							missionManager.update ();
						}
					} else {
						missionManager.update ();
					}
				}
			}

		} else {
			startMissionUpdate -= Time.deltaTime;
		}
		
		if (menuManager.activeMenu == MenuManager.menus.endGameMenu && !promoBox.gameObject.activeSelf && !missionAnimBG.gameObject.activeSelf && !missionAnimBG.gameObject.activeSelf) {
			friendTextUpdate += Time.deltaTime;
			// Every 5 seconds the ticker is reshown. If reshowTicker returns false, the timer goes
			// back to 4 so it retries one second later.
			if (friendTextUpdate > 5f) {
				if (reshowTicker ()) {
					friendTextUpdate = 0f;
				} else {
					friendTextUpdate = 4f;
				}
			}
		}
	}

	/// <summary>
	/// Pairs a score with the moment it was recorded.
	/// </summary>
	public class ScoresNoSend
	{
		public int score;
		public DateTime timeSnap;

		public ScoresNoSend (int s, DateTime t)
		{
			score = s;
			timeSnap = t;
		}
	}

	public void debugClick ()
	{
	}

	public void changeMission ()
	{
	}

	public void showFBLDBDialogFake (string add)
	{

	}

	public class FLurryClass
	{
	}
}
