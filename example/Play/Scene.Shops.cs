// The shops' screens: the hats (HatCollection's data and its hat prefab), the shapes' item prefab, the
// upgrades, the megatokens and the pixel book: what their Awake and the start read.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Must run before ShopItems, which fetches the ShopItem prefab and bonus0 made here and adds
    /// their parts.
    /// </summary>
    static void Shops(Transform camera)
    {
        Transform hat = Prefab("HatCollection.prefab", "Hat", typeof(HatScript), typeof(tk2dSprite));
        Path(hat, "infoHolder/text");
        // Wire makes HatScript's trail four long. Make finds or creates trail0 to trail3 under the
        // hat, and the extras entry gives each one a sprite.
        lengths["HatScript.trail"] = 4;
        extras["HatScript.trail"] = new[] { typeof(tk2dSprite) };

        Prefab("ShopScript.prefab", "ShopItem", typeof(ShopItem));
        Path(camera, "bonusShop/holder/bonus0", typeof(BonusItem), typeof(tk2dButton));

        Transform button = Path(camera, "megatokenMenu/holder/button", typeof(tk2dButton));
        Path(button, "coinIco/coinNum", typeof(tk2dTextMesh));
        Path(button, "saveText", typeof(tk2dTextMesh), typeof(ColorBlick));
        Path(button, "buy/cost", typeof(tk2dTextMesh));

        lengths["PixelBookMenu.news"] = 3;
    }

    /// <summary>
    /// Runs after wiring, when stats.hats holds the scene's HatCollection. It comes before
    /// ShopItemsValues, which fills the missionsToUnlock array made here.
    /// </summary>
    static void ShopsValues()
    {
        HatCollection hats = stats.hats;
        int n = HatScript.flurryNames.Length;
        // Clone gives the collection its own array, so edits to names leave flurryNames unchanged.
        hats.names = (string[])HatScript.flurryNames.Clone();
        hats.bought = new bool[n];
        hats.bought[0] = true;
        hats.sprites = new int[n];
        hats.hats = new int[n];
        hats.trailSprite = new int[n];
        hats.costs = new int[n];
        hats.position = new int[n];
        hats.missionsToUnlock = new int[n];
        hats.isSee = new int[n];
        for (int i = 0; i < n; i++)
        {
            hats.sprites[i] = i;
            hats.hats[i] = i == 0 ? -1 : i;
            // Prices rise by 250 a hat: hat 0 costs 0 and is the one marked bought, and hat 3
            // costs 750.
            hats.costs[i] = 250 * i;
            hats.position[i] = i;
        }
        hats.positiveEffects = new int[] { 2, 0, 1, 1, 1, 1, 2, 1, 1, 3, 2, 3, 1, 2, 2, 1, 2 };
        hats.negativeEffects = new int[] { 0, 2, 1, 1, 1, 1, 1, 1, 1, 2, 4, 0, 3, 0, 0, 0, 1 };
        hats.neutralEffects = new int[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 1, 1, 2, 0 };
    }
}
