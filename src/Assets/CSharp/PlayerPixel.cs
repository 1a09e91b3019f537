using UnityEngine;

// One box of the falling pixel (GridManager.PlayerPielPrefab): PlayerClass takes these from its pool
// to build the pixel around playerBox[0, 0].
public class PlayerPixel : MonoBehaviour
{
	public tk2dSprite sprite;
	public int baseSpriteId;

	public void init()
	{
		sprite = GetComponent<tk2dSprite>();
		baseSpriteId = sprite.spriteId;
	}
}
