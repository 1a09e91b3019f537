// Stand-in for 2D Toolkit's tile map namespace (tk2dRuntime.TileMap): ShopItem names it in a using
// and calls nothing in it, so it holds only this internal marker, which makes the namespace exist.
namespace tk2dRuntime.TileMap
{
	internal class NamespaceMarker
	{
	}
}
