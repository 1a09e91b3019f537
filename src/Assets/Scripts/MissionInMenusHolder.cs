using System;
using UnityEngine;

/// <summary>
/// Slides the mission panel and its rows horizontally through TransformXMove. arrowsLeft records
/// whether the arrow sprites are currently flipped.
/// </summary>
public class MissionInMenusHolder : MonoBehaviour
{
	public Transform[] missions;

	public Transform[] missionSkipButtons;

	public Transform missionHint;

	public tk2dSprite[] arrow;

	public bool arrowsLeft;

	public TransformXMove mover;

	public Transform textTransform;

	public Transform endMenu;

	public StatsManager stats;

	public tk2dCamera cam;

	public TransformXMove closeButton;

	private void Start()
	{
		this.textTransform.Rotate(0f, 0f, -90f);
		this.closeButton.gameObject.SetActive(false);
	}

	private void deactivate()
	{
		this.closeButton.gameObject.SetActive(false);
	}

	public void hideInEndmenu()
	{
		this.textTransform.GetComponent<tk2dButton>().enabled = true;
		for (int i = 0; i < this.arrow.Length; i++) {
			this.arrow[i].FlipX();
		}
		this.arrowsLeft = !this.arrowsLeft;
		this.mover.allowDeactive = false;
		this.mover.baseXpos = this.transform.position.x;
		if (this.mover.baseXpos <= 325f) {
			this.mover.targetXpos = -305f;
		} else {
			this.mover.targetXpos = -335f;
		}
		this.mover.offXpos = -325f;
		this.mover.startDelay = 0f;
		this.mover.callBack = null;
		this.mover.reset();
		this.mover.start();
	}

	public void showInEndmenu()
	{
		for (int i = 0; i < this.arrow.Length; i++) {
			this.arrow[i].gameObject.SetActive(true);
		}
		if (!this.arrowsLeft) {
			for (int j = 0; j < this.arrow.Length; j++) {
				this.arrow[j].FlipX();
			}
			this.arrowsLeft = !this.arrowsLeft;
		}
		this.mover.allowDeactive = false;
		this.mover.baseXpos = this.transform.position.x;
		this.closeButton.gameObject.SetActive(false);
		this.textTransform.GetComponent<tk2dButton>().enabled = false;
		// Rows sit 66 apart from y = 64. z steps by -0.2 per row: row 0 is at -1.2, row 1 at -1.4.
		float localPosition = 66f;
		for (int k = 0; k < this.missions.Length; k++) {
			this.missions[k].parent = this.transform;
			if (this.missions[k].gameObject.activeSelf) {
				this.missions[k].localPosition = new Vector3(-120f, 64f - localPosition * (float)k, -0.2f * (float)(k + 1) - 1f);
				this.missions[k].GetComponent<TransformXMove>().reset();
			} else {
				this.missions[k].localPosition = new Vector3(-120f, 64f - localPosition * (float)k, -0.2f * (float)(k + 1) - 1f);
				this.missions[k].GetComponent<TransformXMove>().reset();
				// Inactive rows also start their own mover. Active rows are only reset.
				this.missions[k].GetComponent<TransformXMove>().start();
			}
			// Translating by 1 minus the current z puts the skip button at local z 1.
			this.missionSkipButtons[k].Translate(0f, 0f, 1f - this.missionSkipButtons[k].localPosition.z);
		}
		this.mover.targetXpos = 330f;
		this.mover.offXpos = 320f;
		this.mover.startDelay = 0.6f;
		this.mover.callBack = null;
		this.mover.reset();
		this.mover.start();
	}

	public void Click()
	{
		this.textTransform.GetComponent<tk2dButton>().enabled = true;
		this.mover.allowDeactive = false;
		this.mover.baseXpos = this.transform.position.x;
		bool flag = true;
		// An offXpos at or below -325 means the panel was last sent left, so this click opens it.
		// Any other value closes it.
		if (this.mover.offXpos <= -325f) {
			// Only scaled widths under 700 use the separate close button. For FR, DE and PT its
			// positions are 40 further left.
			if (this.cam.ScaledResolution.x < 700f) {
				this.closeButton.callBack = null;
				this.closeButton.gameObject.SetActive(true);
				this.closeButton.baseXpos = 1480f;
				LanguageCode languageCode = Language.CurrentLanguage();
				bool flag1 = (languageCode == LanguageCode.FR || languageCode == LanguageCode.DE ? true : languageCode == LanguageCode.PT);
				this.closeButton.targetXpos = (!flag1 ? 270f : 230f);
				this.closeButton.offXpos = (!flag1 ? 280f : 240f);
				this.closeButton.reset();
				this.closeButton.start();
			}
			this.show();
			this.mover.targetXpos = 330f;
			this.mover.offXpos = 320f;
			flag = true;
		} else {
			this.mover.targetXpos = -335f;
			this.mover.offXpos = -325f;
			if (this.cam.ScaledResolution.x < 700f) {
				this.closeButton.baseXpos = this.closeButton.transform.localPosition.x;
				this.closeButton.targetXpos = 1490f;
				this.closeButton.offXpos = 1480f;
				this.closeButton.reset();
				// Once the close button has slid out, deactivate() hides it.
				this.closeButton.callBack = new Action(this.deactivate);
				this.closeButton.start();
			}
			flag = false;
		}
		// Flips the arrows only when their state differs from the direction just chosen, so
		// arrowsLeft ends up equal to flag.
		if (flag != this.arrowsLeft) {
			for (int i = 0; i < this.arrow.Length; i++) {
				this.arrow[i].FlipX();
			}
			this.arrowsLeft = !this.arrowsLeft;
		}
		this.mover.startDelay = 0f;
		this.mover.callBack = null;
		this.mover.reset();
		this.mover.start();
	}

	public void dislpay()
	{
		// Runs when the panel is inactive, or when offXpos is strictly below -325, which hide()
		// causes by setting -352.
		if (!base.gameObject.activeSelf || this.mover.offXpos < -325f) {
			if (this.arrowsLeft) {
				for (int i = 0; i < this.arrow.Length; i++) {
					this.arrow[i].FlipX();
				}
				this.arrowsLeft = !this.arrowsLeft;
			}
			for (int j = 0; j < this.arrow.Length; j++) {
				this.arrow[j].gameObject.SetActive(true);
			}
			this.deactivate();
			this.mover.startDelay = 0f;
			if (base.gameObject.activeSelf) {
				this.mover.baseXpos = this.transform.localPosition.x;
			} else {
				this.mover.baseXpos = -375f;
			}
			this.mover.targetXpos = -335f;
			this.mover.offXpos = -325f;
			this.mover.allowDeactive = false;
			this.mover.callBack = null;
			this.mover.reset();
			this.mover.start();
			// The panel stays inactive on a first run.
			base.gameObject.SetActive(!this.stats.firstRun);
		}
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, -10f, this.transform.localPosition.z);
		this.textTransform.localPosition = new Vector3(342f, 0f, -0.1f);
		this.textTransform.localScale = new Vector3(1f, 1f, 1f);
		this.textTransform.GetComponent<tk2dButton>().enabled = true;
	}

	public void reviveDisplay(bool menu = false)
	{
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, -10f, this.transform.localPosition.z);
		base.gameObject.SetActive(true);
		this.stats.missionManager.actualizeMissionTexts(-1, true);
		float localPosition = 66f;
		for (int i = 0; i < this.missions.Length; i++) {
			this.missions[i].parent = this.transform;
			this.missions[i].localPosition = new Vector3(-100f, 64f - localPosition * (float)i, -0.2f * (float)(i + 1) - 1f);
			this.missions[i].GetComponent<TransformXMove>().reset();
			this.missionSkipButtons[i].gameObject.SetActive(false);
		}
		// Starts after 1.8 s, or 0.1 s when called from a menu.
		this.mover.startDelay = (!menu ? 1.8f : 0.1f);
		this.mover.allowDeactive = false;
		this.mover.baseXpos = -380f;
		this.mover.targetXpos = 300f;
		this.mover.offXpos = 290f;
		this.mover.callBack = null;
		this.mover.reset();
		this.mover.start();
		for (int j = 0; j < this.arrow.Length; j++) {
			this.arrow[j].gameObject.SetActive(false);
		}
		this.textTransform.localPosition = new Vector3(320f, 0f, -0.1f);
		this.textTransform.localScale = new Vector3(2f, 2f, 2f);
		this.textTransform.GetComponent<tk2dButton>().enabled = false;
	}

	public void show()
	{
		this.stats.missionManager.actualizeMissionTexts(-1, true);
		float localPosition = 66f;
		for (int i = 0; i < this.missions.Length; i++) {
			this.missions[i].parent = this.transform;
			this.missions[i].localPosition = new Vector3(-120f, 64f - localPosition * (float)i, -0.2f * (float)(i + 1) - 1f);
			this.missions[i].GetComponent<TransformXMove>().reset();
			// Only mission slots that are not null get a visible row.
			this.missions[i].gameObject.SetActive(this.stats.missionManager.mission[i] != null);
			this.missionSkipButtons[i].Translate(0f, 0f, 1f - this.missionSkipButtons[i].localPosition.z);
			this.missionSkipButtons[i].gameObject.SetActive(true);
		}
	}

	public void putBackMissions()
	{
		float single = 80f;
		for (int i = 0; i < this.missions.Length; i++) {
			this.missions[i].parent = this.endMenu;
			this.missions[i].localPosition = new Vector3(-60f, -70f - single * (float)i, 0f);
			// This z shift is relative. show() and showInEndmenu() set the skip buttons back to an
			// absolute z of 1.
			this.missionSkipButtons[i].Translate(0f, 0f, 1f);
		}
	}

	public void hide()
	{
		if (base.gameObject.activeSelf) {
			if (this.cam.ScaledResolution.x < 700f) {
				this.closeButton.baseXpos = this.closeButton.transform.localPosition.x;
				this.closeButton.targetXpos = 1490f;
				this.closeButton.offXpos = 1480f;
				this.closeButton.reset();
				this.closeButton.callBack = new Action(this.deactivate);
				this.closeButton.start();
			}
			this.mover.startDelay = 0f;
			this.mover.baseXpos = this.transform.position.x;
			this.mover.targetXpos = -350f;
			// Keeps base and target apart by 0.1 when the panel already sits at -350.
			if (this.mover.baseXpos == this.mover.targetXpos) {
				this.mover.targetXpos -= 0.1f;
			}
			this.mover.offXpos = -352f;
			this.mover.callBack = null;
			this.mover.allowDeactive = false;
			// allowDeactive is set true only after reset() and just before start().
			this.mover.reset();
			this.mover.callBack = null;
			this.mover.allowDeactive = true;
			this.mover.start();
		}
	}

	private void Update()
	{
		// Rows are not animated while any of these menus is active.
		if (this.stats.menuManager.activeMenu == MenuManager.menus.shapeCreator || this.stats.menuManager.activeMenu == MenuManager.menus.tutorialMenu1 || this.stats.menuManager.activeMenu == MenuManager.menus.tutorialMenu2 || this.stats.menuManager.activeMenu == MenuManager.menus.tutorialMenu3 || this.stats.menuManager.activeMenu == MenuManager.menus.endGameMenu || this.stats.menuManager.activeMenu == MenuManager.menus.mainMenu || this.stats.menuManager.activeMenu == MenuManager.menus.pause || this.stats.menuManager.activeMenu == MenuManager.menus.highScoreMenu) {
			return;
		}
		for (int i = 0; i < this.missions.Length; i++) {
			if (this.stats.missionManager.mission[i] != null) {
				if (this.stats.missionManager.missionHolder[i].updating) {
					// A skipped slot gets a new mission. The old mission index is allowed again
					// and its level keeps level % 3 while moving up a band of 3. Level 4 with
					// alowMissionLevel 5 gives 1 + 3 * (1 + 1) = 7. newMission is retried once if
					// the slot is still null.
					if (this.stats.missionManager.missionHolder[i].skiped) {
						int num = this.stats.missionManager.missionHolder[i].missionIndex;
						this.stats.missionManager.newMission(i, false);
						this.stats.missionManager.missionAllowed[num] = true;
						this.stats.missionManager.missionLevels[num] = this.stats.missionManager.missionLevels[num] % 3 + 3 * (1 + this.stats.missionManager.alowMissionLevel / 3);
						if (this.stats.missionManager.mission[i] == null) {
							this.stats.missionManager.newMission(i, false);
						}
						this.stats.missionManager.missionHolder[i].skiped = false;
						this.stats.missionManager.missionHolder[i].updating = true;
						this.missionSkipButtons[i].gameObject.SetActive(false);
					}
					// An updating row slides left at 1200/s. At -850 its text is refreshed and
					// updating is cleared, and later frames slide it right until it snaps to -120
					// and shows its skip button again.
					if (this.missions[i].localPosition.x <= -850f) {
						this.stats.missionManager.missionHolder[i].updating = false;
						this.stats.missionManager.actualizeMissionTexts(i, true);
					} else {
						this.missions[i].Translate(-1200f * Time.deltaTime, 0f, 0f);
						if (this.missions[1].gameObject.activeSelf) {
							this.missionHint.Translate(-1200f * Time.deltaTime, 0f, 0f);
							// Returning here leaves later rows untouched until the next frame.
							return;
						}
					}
				} else {
					if (this.missions[i].localPosition.x < -120f) {
						this.missions[i].Translate(1200f * Time.deltaTime, 0f, 0f);
					}
					if (this.missions[i].localPosition.x > -120f) {
						this.missions[i].Translate(-120f - this.missions[i].localPosition.x, 0f, 0f);
						this.missionSkipButtons[i].gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
