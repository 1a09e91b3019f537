using UnityEngine;
using AssemblyCSharp;

// A box of the grid (GridData.pool): a shape's pixel, a white pixel, a power-up, or the hover that
// paints a shape's pixel. startColorBlick makes it blink in the world's colours (a power-up, a collectible
// pixel and its glow); startAnimate plays the hover over a pixel and then colours the pixel.
public class BoxScript : MonoBehaviour
{
	public const float blickTime = 0.15f;

	public tk2dSprite sprite;
	public bool colorAnim;
	public float targetScale = 1;

	int baseSpriteId;
	bool keepAlpha;
	float blickWait;
	float pulse;
	Vector3 baseScale = Vector3.one;
	GridData animData;
	float animTime;
	float animLength;

	public void init()
	{
		sprite = GetComponent<tk2dSprite>();
		baseSpriteId = sprite.spriteId;
	}

	public void clear()
	{
		if (sprite == null) init();
		colorAnim = false;
		animData = null;
		targetScale = 1;
		sprite.spriteId = baseSpriteId;
		sprite.scale = Vector3.one;
		sprite.color = Color.white;
	}

	// collectible: keep the sprite's alpha and swell its scale towards targetScale and back.
	public void startColorBlick(bool collectible)
	{
		if (sprite == null) init();
		colorAnim = true;
		keepAlpha = collectible;
		baseScale = sprite.scale;
		blickWait = 0;
		pulse = 0;
	}

	// The hover grows and fades over the pixel for delay * 4 seconds, then the pixel is coloured.
	public void startAnimate(float delay, GridData data)
	{
		if (sprite == null) init();
		colorAnim = false;
		animData = data;
		animTime = 0;
		animLength = delay * 4;
		sprite.scale = Vector3.one;
		sprite.color = Color.white;
	}

	void Update()
	{
		if (animData != null)
		{
			animTime += Time.deltaTime;
			float f = animTime / animLength;
			if (f >= 1)
			{
				GridData data = animData;
				animData = null;
				data.Set(GridData.GridDataType.colored, data.id, true);
				data.ClearHover();
				return;
			}
			sprite.scale = Vector3.one * (1 + f);
			sprite.color = new Color(1, 1, 1, 1 - f);
			return;
		}
		if (!colorAnim) return;
		blickWait -= Time.deltaTime;
		if (blickWait <= 0)
		{
			blickWait += blickTime;
			Color c = ColorManager.coloredColor[Random.Range(0, 2), Random.Range(0, 2)];
			if (keepAlpha) c.a = sprite.color.a;
			sprite.color = c;
		}
		if (keepAlpha && targetScale != baseScale.x)
		{
			pulse += Time.deltaTime;
			float f = pulse % 2;
			if (f > 1) f = 2 - f;
			float s = baseScale.x + (targetScale - baseScale.x) * f;
			sprite.scale = new Vector3(s, s, baseScale.z);
		}
	}
}
