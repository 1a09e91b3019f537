/*
 * Scrolls a menu's child items vertically with touch or mouse drag, then keeps the motion going
 * after release and pulls the content back when it passes either end. init works out the scroll
 * range from the child count and the camera height, and Update does all per-frame work: it turns
 * drag distance into a speed, moves the transform, slows it down, springs out-of-range content
 * back and clears allowClick once the content has moved far enough. moveCallback runs whenever the
 * position changes. Start calls init only when it has not run yet, and resetPos puts the content
 * back at the top.
 */
using System;
using UnityEngine;

public class MenuScroller : MonoBehaviour
{
	public float speed;
	public bool allowSwipe;
	public bool allowClick = true;
	/// <summary>
	/// Base slowdown in units per second squared; Update multiplies it by up to 200 while the
	/// content is past an end.
	/// </summary>
	public float decelerate = 1000f;
	public bool lastTouch;
	private float distMoved;
	public float maxSpeed = 25000f;
	public float speedMult = 1f;
	public float maxTranslateY;
	public tk2dCamera cam;
	public GameObject dialog;
	public float topDiff = 150f;
	private float lastTouchY;
	public float minTranslateY;
	/// <summary>
	/// Distance from an end within which a spring-back finishes in one jump.
	/// </summary>
	public float enddif = 2f;
	/// <summary>
	/// Fraction per second of the remaining overshoot that the spring-back closes.
	/// </summary>
	public float moveBackMult = 8f;
	public float step = 290f;
	public Action moveCallback;
	public bool onEnable;
	private bool inicialized;

	private void Start()
	{
		if (this.inicialized) {
			return;
		}
		this.init();
	}

	public void init()
	{
		this.inicialized = true;
		this.lastTouch = false;
		this.allowSwipe = true;
		this.speed = 0f;
		this.distMoved = 0f;
		// Visible height in camera units: the scaled resolution height plus any override pixel
		// offset divided by the override scale.
		float orthoSize = this.cam.ScaledResolution.y + ((!(this.cam.currentResolutionOverride != null)) ? 0f : (this.cam.currentResolutionOverride.offsetPixels.y / this.cam.currentResolutionOverride.scale));
		// Items sit two to a row, so the row count is (childCount + 1) / 2 in integer division.
		// Example: 7 children give 4 rows, so 4 * 290 + 150 - 1024 = 286 on a 1024-high view.
		this.maxTranslateY = (float)((this.transform.childCount + 1) / 2) * this.step + this.topDiff - orthoSize;
		if (this.maxTranslateY < 0f) {
			this.maxTranslateY = 0f;
		}
		this.resetPos();
	}

	public void OnEnable()
	{
		if (!this.onEnable) {
			return;
		}
		this.resetPos();
	}

	public void resetPos()
	{
		// Moves on y only, to minTranslateY.
		this.transform.Translate(0f, this.minTranslateY - this.transform.localPosition.y, 0f);
		this.speed = 0f;
		this.lastTouch = false;
		this.allowClick = true;
	}

	private void Update()
	{
		// Once the total distance moved in one gesture passes 50 units either way, the touch
		// counts as a scroll and not as a tap.
		if (this.distMoved > 50f || this.distMoved < -50f) {
			this.allowClick = false;
		}
		this.allowSwipe = (this.transform.localPosition.y >= this.minTranslateY && this.transform.localPosition.y <= this.maxTranslateY);
		if (Input.GetMouseButton(0) && !this.dialog.activeSelf) {
			if (this.lastTouch) {
				// Speed comes from the pointer's y change this frame, divided by frame time and by
				// the override scale. The momentum branch below then moves the content by speed *
				// deltaTime, so the content follows the finger.
				this.speed = this.speedMult * (Input.mousePosition.y - this.lastTouchY) / Time.deltaTime / ((!(this.cam.currentResolutionOverride != null)) ? 1f : this.cam.currentResolutionOverride.scale);
				this.lastTouchY = Input.mousePosition.y;
			} else {
				this.allowClick = true;
				this.distMoved = 0f;
				// A drag starts only inside the range and when the content is taller than the
				// view; otherwise a press snaps any overshoot straight back to the nearest end.
				if (this.allowSwipe && this.minTranslateY < this.maxTranslateY) {
					this.speed = 0f;
					this.lastTouch = true;
					this.lastTouchY = Input.mousePosition.y;
				} else {
					if (this.transform.localPosition.y < this.minTranslateY) {
						this.transform.Translate(0f, this.minTranslateY - this.transform.localPosition.y, 0f);
						if (this.moveCallback != null) {
							this.moveCallback();
						}
					}
					if (this.transform.localPosition.y > this.maxTranslateY) {
						this.transform.Translate(0f, this.maxTranslateY - this.transform.localPosition.y, 0f);
						if (this.moveCallback != null) {
							this.moveCallback();
						}
					}
				}
			}
		} else {
			this.lastTouch = false;
		}
		if (this.speed > this.maxSpeed) {
			this.speed = this.maxSpeed;
		}
		if (this.speed < -this.maxSpeed) {
			this.speed = -this.maxSpeed;
		}
		// After release with no speed left and the content past an end, it eases back each frame
		// and taps stay blocked.
		if (!this.lastTouch && !this.allowSwipe && this.speed == 0f) {
			this.allowClick = false;
			float d = 0f;
			if (this.transform.localPosition.y < this.minTranslateY) {
				d = this.minTranslateY - this.transform.localPosition.y;
			}
			if (this.transform.localPosition.y > this.maxTranslateY) {
				d = this.maxTranslateY - this.transform.localPosition.y;
			}
			// Moves by a share of the overshoot set by deltaTime * moveBackMult. Example: at 60
			// fps with multiplier 8, about 13% of the gap closes each frame.
			this.transform.Translate(0f, Mathf.Lerp(0f, d, Time.deltaTime * this.moveBackMult), 0f);
			this.allowSwipe = (this.transform.localPosition.y >= this.minTranslateY && this.transform.localPosition.y <= this.maxTranslateY);
			// Once the remaining gap is under enddif, it jumps to the exact end so the easing does
			// not trail off without end.
			if (!this.allowSwipe) {
				if (this.transform.localPosition.y + this.enddif > this.minTranslateY) {
					if (this.transform.localPosition.y < this.minTranslateY) {
						this.transform.Translate(0f, this.minTranslateY - this.transform.localPosition.y, 0f);
					}
				}
				if (this.transform.localPosition.y > this.maxTranslateY) {
					if (this.transform.localPosition.y - this.enddif < this.maxTranslateY) {
						this.transform.Translate(0f, this.maxTranslateY - this.transform.localPosition.y, 0f);
					}
				}
			}
			if (this.moveCallback != null) {
				this.moveCallback();
			}
		} else if (this.speed > 10f || this.speed < -10f) {
			float d1 = Mathf.Sign(this.speed);
			this.transform.Translate(0f, this.speed * Time.deltaTime, 0f);
			this.distMoved += this.speed * Time.deltaTime;
			if (this.moveCallback != null) {
				this.moveCallback();
			}
			float single1 = 1f;
			// The further past an end, the harder the braking: 10+ units gives 10x, 100+ gives
			// 20x, 200+ 60x, 400+ 120x, 750+ 200x. Example: 150 units past gives 20x.
			if (this.transform.localPosition.y < this.minTranslateY || this.transform.localPosition.y > this.maxTranslateY) {
				single1 = 4f;
				float local = this.transform.localPosition.y - this.maxTranslateY;
				if (this.transform.localPosition.y < this.minTranslateY) {
					local = this.minTranslateY - this.transform.localPosition.y;
				}
				if (local > 10f) {
					single1 = 10f;
				}
				if (local > 100f) {
					single1 = 20f;
				}
				if (local > 200f) {
					single1 = 60f;
				}
				if (local > 400f) {
					single1 = 120f;
				}
				if (local > 750f) {
					single1 = 200f;
				}
			}
			this.speed -= d1 * this.decelerate * Time.deltaTime * single1;
			// When braking would reverse the direction, speed is set to zero instead.
			if (Mathf.Sign(this.speed) != d1) {
				this.speed = 0f;
			}
		} else {
			this.speed = 0f;
		}
	}
}
