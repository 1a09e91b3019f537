using UnityEngine;

// Blinks the alpha of the object's tk2dSprite or tk2dTextMesh: shown for blickTime, hidden for blickTime.
public class AplhaBlick : MonoBehaviour
{
	public float blickTime = 0.2f;
	public bool started;

	tk2dSprite sprite;
	tk2dTextMesh text;
	float alpha = 1;
	float time;
	bool visible;

	public void startBlick()
	{
		startOff(false);
	}

	// off: begin with the hidden half, so that two rows started with true and false blink in turn.
	public void startOff(bool off)
	{
		if (sprite == null && text == null)
		{
			sprite = GetComponent<tk2dSprite>();
			text = GetComponent<tk2dTextMesh>();
		}
		if (!started)
			alpha = sprite != null ? sprite.color.a : (text != null ? text.color.a : 1);
		started = true;
		time = 0;
		visible = !off;
		setAlpha(visible ? alpha : 0);
	}

	public void stopBlick()
	{
		if (!started) return;
		started = false;
		setAlpha(alpha);
	}

	void setAlpha(float a)
	{
		if (sprite != null)
		{
			Color c = sprite.color;
			c.a = a;
			sprite.color = c;
		}
		if (text != null)
		{
			Color c = text.color;
			c.a = a;
			text.color = c;
			text.Commit();
		}
	}

	void Update()
	{
		if (!started) return;
		time += Time.deltaTime;
		if (time >= blickTime)
		{
			time -= blickTime;
			visible = !visible;
			setAlpha(visible ? alpha : 0);
		}
	}
}
