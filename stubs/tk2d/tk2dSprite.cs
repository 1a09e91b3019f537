// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite) and its data
// objects (tk2dSpriteCollectionData, tk2dFontData): holders of the values the game sets, with no art
// and no renderer.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dFontData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;

	public Vector3 scale = Vector3.one;

	public int spriteId;

	public tk2dSpriteCollectionData collection;

	public Color colorSafe
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
		}
	}

	public void FlipX()
	{
		scale.x = -scale.x;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;

	public bool legacyMode;
}
