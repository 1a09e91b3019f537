/*
 * Slides an object horizontally from baseXpos to targetXpos, optionally spreads two children
 * outward, holds, then retracts and slides to offXpos. reset() then returns it to base and
 * deactivates it, or re-enables its button, and fires callBack. start() begins a run, and Update
 * steps through it using moveIn/moveOut plus moveComplete as the step counter (0 parent, 1 child1,
 * 2 child2). startTime is reused: negative values delay the start and positive values time the
 * hold.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class TransformXMove : MonoBehaviour
{
	public float baseXpos;
	public float targetXpos;
	public float offXpos;

	public float speedIn;
	public float speedOut;

	public float slowIn = 1;
	public float slowOut = 1;

	public float delayIn;
	public float startTime;

	public float blickTime;

	public Transform child1;
	public Transform child2;
	public tk2dSprite txt;

	float lastBlick;

	public bool moveIn;
	public bool moveOut;
	bool odd;

	public float startDelay;
	public int moveComplete;

	public tk2dButton button;
	public bool allowDeactive = true;
	public Action callBack;
	public bool noButton;

	void Start ()
	{
		odd = true;
		if (!noButton) {
			button = GetComponent<tk2dButton> ();
		}
	}

	public void reset ()
	{
		if (allowDeactive) {
			transform.Translate (baseXpos - transform.localPosition.x, 0, 0);
			gameObject.SetActive (false);
		} else if (button != null) {
			button.enabled = true;
		}
		// Flips the speed signs so speedIn points from base to target and speedOut from target to
		// off; for example, base 300, target 0 and speedIn 500 give -500.
		if ((speedIn > 0 && (targetXpos - baseXpos) < 0) || (speedIn < 0 && (targetXpos - baseXpos) > 0)) {
			speedIn = -speedIn;
		}
		if ((speedOut > 0 && (offXpos - targetXpos) < 0) || (speedOut < 0 && (offXpos - targetXpos) > 0)) {
			speedOut = -speedOut;
		}
		moveIn = false;
		moveOut = false;
		startTime = 0;
		lastBlick = 0;
		if (child1 != null)
			child1.Translate (-child1.localPosition.x, 0, 0);
		if (child2 != null)
			child2.Translate (-child2.localPosition.x, 0, 0);
		if (callBack != null)
			callBack ();
	}

	public void againEfect ()
	{
		startTime = -startDelay;
		moveIn = true;
		if (txt != null) {
			// The coloredColor row alternates with odd, and the column is 0 or 1 at random.
			txt.color = ColorManager.coloredColor [odd ? 1 : 0, UnityEngine.Random.Range (0, 2)];
		}
		odd = !odd;
		moveComplete = 0;
	}

	public void start ()
	{
		if (allowDeactive) {
			gameObject.SetActive (true);
		} else {
			transform.Translate (baseXpos - transform.localPosition.x, 0, 0);
			if (button != null) {
				button.enabled = false;
			}
		}
		// Motion is held back startDelay seconds, because Update returns early until startTime
		// reaches zero.
		startTime = -startDelay;
		moveIn = true;
		moveOut = false;
		if (txt != null) {
			txt.color = ColorManager.coloredColor [odd ? 1 : 0, UnityEngine.Random.Range (0, 2)];
		}
		odd = !odd;
		moveComplete = 0;
	}

	void Update ()
	{
		if (startTime < 0) {
			startTime += Time.deltaTime;
			return;
		}
		if (txt != null) {	
			lastBlick += Time.deltaTime;
			if (lastBlick >= blickTime) {
				txt.color = ColorManager.coloredColor [odd ? 1 : 0, UnityEngine.Random.Range (0, 2)];
				odd = !odd;
				lastBlick = 0;
			}
		}
		// Both flags set means the in-move has ended. startTime times the hold, and clearing
		// moveIn after delayIn lets the out steps run from the next frame.
		if (moveIn && moveOut) {
			startTime += Time.deltaTime;
			if (startTime >= delayIn) {
				moveIn = false;
			}
		} else {
			if (moveIn) {
				if (moveComplete < 1) {
					transform.Translate (speedIn * Time.deltaTime, 0, 0);
					// An overshoot past target snaps back to it exactly. Without child1 the spread
					// steps are skipped and the hold starts at once.
					if (baseXpos > targetXpos) {
						if (transform.localPosition.x <= targetXpos) {
							transform.Translate (targetXpos - transform.localPosition.x, 0, 0);
							if (child1 != null)
								moveComplete++;
							else {
								moveOut = true;
								startTime = 0;
							}
						}
					} else {
						if (transform.localPosition.x >= targetXpos) {
							transform.Translate (targetXpos - transform.localPosition.x, 0, 0);
							if (child1 != null)
								moveComplete++;
							else {
								moveOut = true;
								startTime = 0;
							}
						}
					}
				} else if (moveComplete < 2) {
					// Child1 and child2 move together until child1 reaches ±40, then child2 alone
					// continues to ±80, with the sign following the in direction.
					child1.Translate (speedIn * Time.deltaTime * slowIn, 0, 0);
					child2.Translate (speedIn * Time.deltaTime * slowIn, 0, 0);
					if (baseXpos > targetXpos) {
						if (child1.localPosition.x <= -40) {
							child1.Translate (-40 - child1.localPosition.x, 0, 0);
							moveComplete++;
						}
					} else {
						if (child1.localPosition.x >= 40) {
							child1.Translate (40 - child1.localPosition.x, 0, 0);
							moveComplete++;
						}
					}
				} else {
					child2.Translate (speedIn * Time.deltaTime * slowIn, 0, 0);
					if (baseXpos > targetXpos) {
						if (child2.localPosition.x <= -80) {
							child2.Translate (-80 - child2.localPosition.x, 0, 0);
							moveOut = true;
							startTime = 0;
						}
					} else {
						if (child2.localPosition.x >= 80) {
							child2.Translate (80 - child2.localPosition.x, 0, 0);
							moveOut = true;
							startTime = 0;
						}
					}
				}
			} 
			// Retraction reverses the steps: child2 goes back onto child1, child1 (with child2)
			// goes back to 0, and then the parent goes to offXpos, where reset() runs.
			if (moveOut && !moveIn) {
				if (moveComplete < 1) {
					transform.Translate (speedOut * Time.deltaTime, 0, 0);
					if (offXpos > targetXpos) {
						if (transform.localPosition.x >= offXpos) {
							transform.Translate (offXpos - transform.localPosition.x, 0, 0);
							moveOut = false;
							reset ();
						}
					} else {
						if (transform.localPosition.x <= offXpos) {
							transform.Translate (offXpos - transform.localPosition.x, 0, 0);
							moveOut = false;
							reset ();
						}
					}
				} else if (moveComplete < 2) {
					child1.Translate (speedOut * Time.deltaTime * slowOut, 0, 0);
					child2.Translate (speedOut * Time.deltaTime * slowOut, 0, 0);
					if (offXpos > targetXpos) {
						if (child1.localPosition.x >= 0) {
							child1.Translate (-child1.localPosition.x, 0, 0);
							moveComplete--;
						}
					} else {
						if (child1.localPosition.x <= 0) {
							child1.Translate (-child1.localPosition.x, 0, 0);
							moveComplete--;
						}
					}
				} else {
					child2.Translate (speedOut * Time.deltaTime * slowOut, 0, 0);
					if (offXpos > targetXpos) {
						if (child2.localPosition.x >= child1.localPosition.x) {
							child2.Translate (child1.localPosition.x - child2.localPosition.x, 0, 0);
							moveComplete--;
						}
					} else {
						if (child2.localPosition.x <= child1.localPosition.x) {
							child2.Translate (child1.localPosition.x - child2.localPosition.x, 0, 0);
							moveComplete--;
						}
					}
				}
			}
		}
	}
}
