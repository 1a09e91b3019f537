/*
 * Shows an object for a while and then hides it. show() fades the sprite in at three alpha units
 * per second and then hands over to the timed phase. In that phase the sprite blinks until inTime
 * seconds pass, then fades out ever faster until the object is deactivated. activate() skips both
 * the fade-in and the blinking.
 */
using UnityEngine;

public class SelfDeactiver : MonoBehaviour {
	public int inTime = 0;
	public float fromStart = 0;
	tk2dSprite sprite;
	tk2dTextMesh txt;
	public bool onlyDeactivate = false;
	public int blick = 0;
	float lastBlick = 0;

	// Use this for initialization
	void Start () {
		// show() may already have set sprite before Start runs; only when it has not is the object
		// put straight into the timed phase.
		if (sprite == null)
		{
			sprite = GetComponent<tk2dSprite>();
			onlyDeactivate = true;
		}
		txt = GetComponent<tk2dTextMesh>();
	}

	public void activate()
	{
		fromStart = 0;
		gameObject.SetActive(true);
		if (sprite != null)
		{
			// with some transparency
			sprite.color = new Color(1f,1f,1f, .7f);
		}

		onlyDeactivate = true;
		blick = 0;

	}

	public void show()
	{
		fromStart = 0;
		onlyDeactivate = false;
		blick = 1;

		gameObject.SetActive(true);
		if (sprite == null)
			sprite = GetComponent<tk2dSprite>();

		if (sprite != null)
		{
			//blink a little
			sprite.color = new Color(1f,1f,1f, .5f);
		}
	}

	// Update is called once per frame
	void Update () {
		if (onlyDeactivate)
		{
			fromStart += Time.deltaTime;
			if (fromStart > inTime)
			{
				if (sprite != null)
				{
					Color c1 = sprite.color;
					// This is subtracted every frame, so the fade speeds up: at 0.5 s past inTime,
					// each frame removes 0.05 alpha.
					c1.a -= (fromStart - inTime)*0.1f;
					if (c1.a <= 0)
						gameObject.SetActive(false);
					else
						sprite.color = c1;
				}
				else
				if (txt != null)
				{
					Color c1 = txt.color;
					c1.a -= (fromStart - inTime)*0.1f;
					if (c1.a <= 0)
						gameObject.SetActive(false);
					else
					{
						txt.color = c1;
						txt.Commit();
					}

				}
				else
					gameObject.SetActive(false);
			}
			else
			{
				if (blick == 1)
				{
					if (fromStart - lastBlick >= 0.15f)
					{
						sprite.color = new Color(0f, 0f, 0f, 0f);
						blick = 2;
						lastBlick = fromStart;
					}
				}
				else
				if (blick == 2)
				{
					if (fromStart - lastBlick >= 0.1f)
					{
						sprite.color = Color.white;
						blick = 1;
						lastBlick = fromStart;
					}
				}
			}
		}
		else
		{
			if (sprite != null)
			{
				Color c = sprite.color;
				c.a += Time.deltaTime*3;
				if (c.a >= 1)
				{
					c.a = 1;
					onlyDeactivate = true;
					// The timed phase continues from the fade-in clock, pushed 0.1 s ahead, and
					// lastBlick is reset so the first blink waits its full 0.15 s.
					fromStart += 0.1f;
					lastBlick = fromStart;
				}
				sprite.color = c;
			}
		}
	}
}
