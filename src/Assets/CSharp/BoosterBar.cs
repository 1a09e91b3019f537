using UnityEngine;
using AssemblyCSharp;

// The booster bar of a run. Painted pixels fill it (addPixels); it runs down by downSpeed pixels a second
// while nothing fills it; when it is full addPixels answers true and GridManager grows the megapixel,
// then empties it with addPixels(-1) (back to resetNum - 1 pixels when resetNum is set) and starts the
// boost by setting lastBoost to 0. For boostTime seconds after that the bar takes no pixels (allowAdd).
public class BoosterBar : MonoBehaviour
{
	public int max;
	public int pixels;
	public int resetNum;
	public bool allowAdd = true;
	public float boostTime;
	public float lastBoost;
	public float downSpeed;
	public ColorBlick megaPixeltext;
	public tk2dSprite bar;

	float fill;
	float fullScale = -1;
	bool boosting;

	public bool addPixels(int num)
	{
		if (num < 0)
		{
			fill = resetNum > 0 ? resetNum - 1 : 0;
			if (fill >= max) fill = max - 1;
			allowAdd = true;
			boosting = false;
			lastBoost = boostTime;
			megaPixeltext.stopBlicking();
			show();
			return false;
		}
		if (!allowAdd) return false;
		fill += num;
		if (fill >= max)
		{
			fill = max;
			allowAdd = false;
			megaPixeltext.startBlicking();
			show();
			return true;
		}
		show();
		return false;
	}

	public float getFract()
	{
		return max > 0 ? fill / max : 0;
	}

	public void setBoosterbarHalf()
	{
		if (fill < max / 2f) fill = max / 2f;
		show();
	}

	public void resetColor()
	{
		if (bar != null) bar.spriteId = ColorManager.boosterbarSpriteID;
	}

	void show()
	{
		pixels = (int)fill;
		if (bar == null) return;
		if (fullScale < 0) fullScale = bar.scale.x;
		bar.scale = new Vector3(fullScale * getFract(), bar.scale.y, bar.scale.z);
	}

	void Update()
	{
		lastBoost += Time.deltaTime;
		if (lastBoost < boostTime)
		{
			boosting = true;
			allowAdd = false;
		}
		else if (boosting)
		{
			boosting = false;
			allowAdd = true;
		}
		else if (allowAdd && fill > 0)
		{
			fill -= downSpeed * Time.deltaTime;
			if (fill < 0) fill = 0;
			show();
		}
	}
}
