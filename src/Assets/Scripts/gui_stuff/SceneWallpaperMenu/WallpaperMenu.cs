/*
 * Builds the grid of wallpaper tiles by cloning one template button, gives each clone its id and
 * position, and passes save, reset, new-check and redraw calls on to every tile. init runs once,
 * from Start or from the first preparDraw, and it also extends the scroll range when the last tile
 * is unlocked.
 */
using AssemblyCSharp;
using UnityEngine;
public class WallpaperMenu : MonoBehaviour
{
	public WallpaperButton button;

	public MenuScroller holder;

	/// <summary>
	/// Stays null until init runs; save allows for that, but resetProgres and haveNew need init to
	/// have run first.
	/// </summary>
	private WallpaperButton[] buttons;

	private float baseMaxY;

	private void Start()
	{
		if (this.buttons == null)
		{
			this.init();
		}
	}

	public void save()
	{
		if (this.buttons == null)
		{
			return;
		}
		for (int i = 0; i < this.buttons.Length; i++)
		{
			this.buttons[i].save();
		}
	}

	public void resetProgres()
	{
		for (int i = 0; i < this.buttons.Length; i++)
		{
			this.buttons[i].generated = false;
		}
	}

	public bool haveNew()
	{
		for (int i = 0; i < this.buttons.Length; i++)
		{
			if (!this.buttons[i].generated && this.buttons[i].canGen())
			{
				return true;
			}
		}
		return false;
	}

	private void init()
	{
		// Column spacing is 174 when the scaled width is over 650, and 150 otherwise.
		float num = 150f;
		if (base.transform.parent.GetComponent<tk2dCamera>().ScaledResolution.x > 650f)
		{
			num = 174f;
			this.button.transform.Translate(-24f, 0f, 0f);
		}
		else
		{
			this.holder.transform.Translate(10f, 0f, 0f);
		}
		// One tile per rank slot, one per colour set, plus one more.
		this.buttons = new WallpaperButton[PixelWallMenu.limitToPassLevel.Length + ColorManager.sets.Length + 1];
		this.buttons[0] = this.button;
		for (int i = 1; i < this.buttons.Length; i++)
		{
			this.buttons[i] = UnityEngine.Object.Instantiate(this.button);
			Transform transform = this.buttons[i].transform;
			transform.parent = this.button.transform.parent;
			transform.localPosition = this.button.transform.localPosition;
			// Odd i go in the right column with ids -1, -2 and so on, even i go left with id i/2,
			// and the last two are placed through num2; for 21 tiles, i 19 gets id 10 at row 10
			// and i 20 gets id 11 at row 11.
			if (i >= this.buttons.Length - 2)
			{
				int num2 = i + ((i != this.buttons.Length - 2) ? 2 : 1);
				transform.Translate(0f, -(float)(num2 / 2) * 290f, 0f);
				this.buttons[i].id = num2 / 2;
			}
			else if (i % 2 == 0)
			{
				transform.Translate(0f, -(float)(i / 2) * 290f, 0f);
				this.buttons[i].id = i / 2;
			}
			else
			{
				transform.Translate(2f * num, -(float)(i / 2) * 290f, 0f);
				this.buttons[i].id = -(i + 1) / 2;
			}
			this.buttons[i].init();
		}
		this.buttons[0].init();
		this.holder.init();
		// baseMaxY keeps the limit before any extension, so preparDraw recomputes from it and
		// never adds the step twice.
		this.baseMaxY = this.holder.maxTranslateY;
		// When the last tile is unlocked, the scroller may move one more step, capped at 0.
		if (this.buttons[this.buttons.Length - 1].canGen())
		{
			this.holder.maxTranslateY = this.baseMaxY + this.holder.step;
			if (this.holder.maxTranslateY < 0f)
			{
				this.holder.maxTranslateY = 0f;
			}
		}
	}

	public void preparDraw()
	{
		if (this.buttons == null)
		{
			this.init();
		}
		for (int i = 0; i < this.buttons.Length; i++)
		{
			this.buttons[i].preparDraw();
		}
		if (this.buttons[this.buttons.Length - 1].canGen())
		{
			this.holder.maxTranslateY = this.baseMaxY + this.holder.step;
			if (this.holder.maxTranslateY < 0f)
			{
				this.holder.maxTranslateY = 0f;
			}
		}
		this.holder.resetPos();
	}

	private void Update()
	{
	}
}
