/*
 * Rotates a text mesh through texts every updateTime seconds while updating is set. With
 * crossFace, it lowers alpha to zero before each swap and raises it again afterward. change()
 * writes a new string into the next slot and brings the swap forward; display() jumps to one entry
 * and stops the rotation. When blicking is on, a ColorBlick component blinks every entry except
 * the first.
 */
using UnityEngine;
using System;

public class TextUpdater : MonoBehaviour
{
	public string[] texts;
	public int displayed;

	public float updateTime;
	public bool updating;
	public bool blicking = true;
	public float hideSpeed = 2;
	public float showSpeed = 2;

	float fromLastUpdate;
	public bool crossFace;
	public bool changing;
	public bool termsFalseChange;

	void Start ()
	{
		if (termsFalseChange && !MenuManager.TermsOK) {
			// When terms are not accepted, the last entry gets the letter A appended.
			texts [texts.Length - 1] += "A";
		}
	}

	public Action changeTxtCallback;
	
	public void change (string txt,float delay=0)
	{
		changing = true;
		// The string goes into the slot that displays next, so the coming swap shows it.
		texts [(displayed + 1) % texts.Length] = txt;
		updating = true;
		// Starts the timer at updateTime - delay, so the swap comes after just over delay seconds
		// because the check is strict.
		fromLastUpdate = updateTime - delay;
	}

	public void display (int index = 0)
	{
		displayed = index;
		transform.GetComponent<tk2dTextMesh> ().text = texts [index];
		transform.GetComponent<tk2dTextMesh> ().Commit ();
		if (blicking) {
			transform.GetComponent<ColorBlick> ().stopBlicking ();
		}
		updating = false;
	}

	public void startBlick (bool startInText2 = false)
	{
		updating = true;
		// With startInText2, the first swap happens on the next frame.
		if (startInText2 && texts.Length > 1)
			fromLastUpdate = updateTime;
		else
			fromLastUpdate = 0;
	}

	void Update ()
	{
		if (updating) {
			fromLastUpdate += Time.deltaTime;
			if (fromLastUpdate > updateTime) {
				if (crossFace) {
					// Past the deadline, alpha falls by hideSpeed per second, including the second
					// colour under inline styling. The swap waits, returning early each frame,
					// until alpha reaches zero.
					if (transform.GetComponent<tk2dTextMesh> ().color.a > 0) {
						Color col = transform.GetComponent<tk2dTextMesh> ().color;
						col.a -= Time.deltaTime * hideSpeed;
						if (col.a < 0) {
							col.a = 0;
						}
						transform.GetComponent<tk2dTextMesh> ().color = col;
						if (transform.GetComponent<tk2dTextMesh> ().inlineStyling) {
							col = transform.GetComponent<tk2dTextMesh> ().mySecondColor;
							col.a -= Time.deltaTime * hideSpeed;
							if (col.a < 0) {
								col.a = 0;
							}
							transform.GetComponent<tk2dTextMesh> ().mySecondColor = col;
							transform.GetComponent<tk2dTextMesh> ().setTextDirty ();
						}
						transform.GetComponent<tk2dTextMesh> ().Commit ();
						return;
					}
				}
				// Wraps to 0 after the last entry.
				displayed = (displayed + 1) % texts.Length;
				transform.GetComponent<tk2dTextMesh> ().text = texts [displayed];
				if (blicking) {
					if (displayed == 0) {
						transform.GetComponent<ColorBlick> ().stopBlicking ();
					} else {
						transform.GetComponent<ColorBlick> ().startBlicking (0f, false);
					}
				}	
				transform.GetComponent<tk2dTextMesh> ().Commit ();
				fromLastUpdate = 0;
				if (changeTxtCallback != null)
					changeTxtCallback ();
			}
			// After the swap, alpha rises by showSpeed per second. When changing is set, reaching
			// full alpha ends rotation so the changed text stays.
			if (crossFace) {
				if (transform.GetComponent<tk2dTextMesh> ().color.a < 1) {
					Color col = transform.GetComponent<tk2dTextMesh> ().color;
					col.a += Time.deltaTime * showSpeed;
					if (col.a > 1) {
						col.a = 1;
						if (changing) {
							updating = false;
						}
					}
					transform.GetComponent<tk2dTextMesh> ().color = col;
					if (transform.GetComponent<tk2dTextMesh> ().inlineStyling) {
						col = transform.GetComponent<tk2dTextMesh> ().mySecondColor;
						col.a += Time.deltaTime * showSpeed;
						if (col.a > 1) {
							col.a = 1;
						}
						transform.GetComponent<tk2dTextMesh> ().mySecondColor = col;
						transform.GetComponent<tk2dTextMesh> ().setTextDirty ();
					}
					transform.GetComponent<tk2dTextMesh> ().Commit ();
				}
			}
		}
	}
}
