/*
 * Animates a text mesh's scale after show() is called. It grows linearly from startScale to
 * middleScale over firstTime, waits waitInMiddle, then grows to targetScale over secondTime. When
 * hideAfterComplete is set, it then waits waitInAll, shrinks back toward startScale over firstTime
 * and deactivates the object.
 */
using UnityEngine;

public class TextShowScaler : MonoBehaviour
{
	public tk2dTextMesh txt;
	public float startScale;
	public float middleScale;
	public float targetScale;
	public float firstTime;
	public float secondTime;
	/// <summary>
	/// 0 means idle, 1 to 3 are the phases, 4 means the shrink has finished, and 5 means the object
	/// was deactivated.
	/// </summary>
	int startedPhase;
	float time;
	public bool hideAfterComplete;
	
	public float waitInMiddle;
	public float waitInAll;

	void Start ()
	{
	}

	public void show ()
	{
		txt.scale = new Vector3 (startScale, startScale, 1);
		txt.nonRecomputeCommit ();
		time = 0;
		startedPhase = 1;
	}

	void Update ()
	{
		if (startedPhase == 1) {
			time += Time.deltaTime;
			float scale;
			if (time >= firstTime) {
				startedPhase++;
				scale = middleScale;
				// A negative time acts as the pause: the next phase returns early until time
				// climbs past zero.
				time = -waitInMiddle;
			} else {
				scale = startScale + (middleScale - startScale) * (time / firstTime);
			}
			txt.scale = new Vector3 (scale, scale, 1);
			txt.nonRecomputeCommit ();
		} else if (startedPhase == 2) {
			time += Time.deltaTime;
			if (time <= 0)
				return;
			float scale;
			if (time >= secondTime) {
				startedPhase++;
				scale = targetScale;
				time = -waitInAll;
			} else {
				scale = middleScale + (targetScale - middleScale) * (time / secondTime);
			}
			txt.scale = new Vector3 (scale, scale, 1);
			txt.nonRecomputeCommit ();
		} else if (startedPhase == 3 && hideAfterComplete) {
			time += Time.deltaTime;
			if (time <= 0)
				return;
			float scale;
			// The closing shrink reuses firstTime as its length.
			if (time >= firstTime) {
				startedPhase++;
				scale = targetScale;
			} else {
				scale = targetScale + (startScale - targetScale) * (time / firstTime);
			}
			txt.scale = new Vector3 (scale, scale, 1);
			txt.nonRecomputeCommit ();
		}
		if (startedPhase == 4 && hideAfterComplete) {
			startedPhase++;
			gameObject.SetActive (false);
		}
	}
}
