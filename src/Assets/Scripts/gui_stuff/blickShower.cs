/*
 * Blinks the sprite a set number of times after show by toggling its alpha between 0 and 1.
 */
using UnityEngine;
public class blickShower : MonoBehaviour
{
	private const float upTime = 0.1f;

	private const float downTime = 0.15f;

	private tk2dSprite sprite;

	public int blickCout;

	private int blick;

	private float time;

	private float blickTime;

	private void Start()
	{
		this.sprite = base.GetComponent<tk2dSprite>();
	}

	public void hide()
	{
		base.gameObject.SetActive(false);
	}

	public void show()
	{
		// show may run before Start has cached the sprite.
		if (this.sprite == null)
		{
			this.sprite = base.GetComponent<tk2dSprite>();
		}
		base.gameObject.SetActive(true);
		this.sprite.color = new Color(1f, 1f, 1f, 0f);
		this.blick = 0;
		this.time = 0f;
		this.blickTime = blickShower.upTime;
	}

	private void Update()
	{
		// Each toggle counts once, so a blickCout of 4 gives on, off, on, off over about 0.5 s and
		// ends hidden; visible phases last 0.15 s and hidden ones 0.1 s.
		if (this.blick < this.blickCout)
		{
			this.time += Time.deltaTime;
			if (this.time > this.blickTime)
			{
				this.blick++;
				Color color = this.sprite.color;
				if (color.a == 0f)
				{
					color.a = 1f;
					this.blickTime = blickShower.downTime;
				}
				else
				{
					color.a = 0f;
					this.blickTime = blickShower.upTime;
				}
				this.sprite.color = color;
				this.time = 0f;
			}
		}
	}
}
