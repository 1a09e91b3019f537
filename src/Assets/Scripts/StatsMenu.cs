/*
 * Shows the statistics list as a scrolling column of pooled row objects spaced 80 units apart.
 * Start sizes the pool to the rows that fit on screen and sets the scroll range. hideOffscreen
 * runs on each scroller move: it returns rows that left the visible band to the pool and fills
 * empty slots with pooled rows, whose text comes from StatsManager.displayStats. preparDraw clears
 * every row, resets the scroll and redraws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatsMenu : MonoBehaviour
{
	public StatsManager stats;
	public Transform holder;
	public Transform bg;

	public MenuScroller scroller;

	/// <summary>
	/// When MenuManager.TermsOK is false, FBstats rows are left out, starting at list position
	/// FBfirstIndex.
	/// </summary>
	public const int statsCount = 21;
	public const int FBstats = 2;
	public const int FBfirstIndex = 17;
	/// <summary>
	/// Visible band in holder space; Start widens DOWNLIMIT and maxStatsShowed on tall screens.
	/// </summary>
	private static float TOPLIMIT = -85;
	private static float DOWNLIMIT = -1165;
	private static int maxStatsShowed = 14;

	public Stack<Transform> pool = new Stack<Transform> ();

	public bool allowClick {
		get { return scroller.allowClick;}
	}

	void Start ()
	{
		// On screens taller than 1165 scaled units, rows are added; for example, a height of 1300
		// gives ceil(135/80) = 2 extra rows and moves DOWNLIMIT down by 160.
		if (-DOWNLIMIT < scroller.cam.ScaledResolution.y) {
			int addToSee = Mathf.CeilToInt ((scroller.cam.ScaledResolution.y + DOWNLIMIT) / 80);
			maxStatsShowed += addToSee;
			DOWNLIMIT -= addToSee * 80;
		}
		// Makes maxStatsShowed - 1 copies, and the template itself becomes the last pool entry.
		for (int i = 1; i < maxStatsShowed; i++) {
			Transform inst = Instantiate (bg) as Transform;
			inst.parent = null;
			inst.gameObject.SetActive (false);
			pool.Push (inst);
		}
		bg.parent = null;
		bg.gameObject.SetActive (false);
		pool.Push (bg);
		tk2dCamera CameraSettings = transform.parent.GetComponent<Camera> ().GetComponent<tk2dCamera> ();
		if (CameraSettings.ScaledResolution.x < 650) {
			holder.Translate (15, 0, 0);
		}
		scroller.init ();
		scroller.moveCallback = hideOffscreen;
		float offset = CameraSettings.ScaledResolution.y + (CameraSettings.currentResolutionOverride != null ? CameraSettings.currentResolutionOverride.offsetPixels.y / CameraSettings.currentResolutionOverride.scale : 0);
		// The scroll range is the list height (80 per row plus 145) minus the visible height,
		// clamped at zero.
		scroller.maxTranslateY = (MenuManager.TermsOK ? statsCount : statsCount - FBstats) * 80 + 145 - offset;
		if (scroller.maxTranslateY < 0)
			scroller.maxTranslateY = 0;
	}

	public void hideOffscreen ()
	{
		// Collects the local Y of rows that stay, so the second loop skips slots already filled.
		float[] notNeed = new float[maxStatsShowed];
		int notNeedMask = -1;
		for (int i = 0; i < holder.childCount; i++) {
			Transform child = holder.GetChild (i);
			float childY = child.localPosition.y + holder.localPosition.y;
			if (childY > TOPLIMIT + 10) {
				child.parent = null;
				child.gameObject.SetActive (false);
				pool.Push (child);
				// Detaching a child shifts later children down one index, so i steps back to avoid
				// skipping one.
				i--;
			} else if (childY < DOWNLIMIT - 10) {
				child.parent = null;
				child.gameObject.SetActive (false);
				pool.Push (child);
				i--;
			} else {
				notNeed [++notNeedMask] = child.localPosition.y;
			}
		}
		int countStats = MenuManager.TermsOK ? statsCount : statsCount - FBstats;
		for (int child = 0; child <countStats; child++) {
			// Row n sits at -165 - 80n; for example, row 2 sits at -325.
			float childY = -165 - 80 * child;
			bool nedd = true;
			for (int localChild = 0; localChild <= notNeedMask; localChild++) {
				if (notNeed [localChild] == childY) {
					nedd = false;
					break;
				}
			}
			if (!nedd)
				continue;
			float screenY = childY + holder.localPosition.y;
			// A row is placed if its screen Y lies inside the band, widened by 10 units at either
			// edge.
			if ((screenY < TOPLIMIT && screenY > DOWNLIMIT - 10) || (screenY > DOWNLIMIT && screenY < TOPLIMIT + 10)) {
				Transform inst = pool.Pop ();
				// Rows map to stats index row + statsCount - 1. When terms are not accepted, rows
				// from FBfirstIndex on use row + statsCount + 1, which skips two indexes; for
				// example, row 17 reads index 39 instead of 37.
				int indexInArray = child + statsCount - (MenuManager.TermsOK || child < FBfirstIndex ? 1 : -1);
				stats.displayStats (indexInArray, inst.FindChild ("MainText").GetComponent<tk2dTextMesh> ());
				inst.gameObject.SetActive (true);
				inst.parent = holder;
				inst.localPosition = new Vector3 (0, childY, 0);
			}
		}
	}

	public void preparDraw ()
	{
		while (holder.childCount>0) {
			Transform child = holder.GetChild (0);
			child.parent = null;
			child.gameObject.SetActive (false);
			pool.Push (child);
		}
		scroller.resetPos ();
		hideOffscreen ();
	}


}
