// The shops that sell through Google in-app billing: the coin shop's buttons (four coin packs and the
// coin doubler, buyCoinButton ids 0..4, with their dollar prices, and the shape creator, id 9), the
// megatoken shop's scroller, the shop main menu's remove-ads button (id 10) and its buttons to the
// two shops; the doubler's icons.
using UnityEngine;

public static partial class Scene
{
    static void Billing(Transform camera, Transform menuRoot)
    {
        Button(camera, "shopMainMenu/holder/coinShop", menuRoot, "initCoinShopMenu", typeof(tk2dSprite));
        Button(camera, "shopMainMenu/holder/megatokenShop", menuRoot, "initMegatokenShop", typeof(tk2dSprite));
        Path(camera, "shopMainMenu/holder", typeof(MenuScroller));
        Transform noAds = Path(camera, "shopMainMenu/holder/removeAds", typeof(buyCoinButton));
        Button(camera, "shopMainMenu/holder/removeAds", noAds, "Click");
        noAds.GetComponent<buyCoinButton>().id = 10;
        named["ShopMain.button"] = noAds;

        Transform holder = Path(camera, "coinShopMenu/holder", typeof(MenuScroller));
        string[] names = { "buyCoinsButton", "buyCoinsButton1", "buyCoinsButton2", "buyCoinsButton3", "doublerButton" };
        float[] costs = { 0.99f, 2.99f, 6.99f, 19.99f, 2.99f };
        for (int i = 0; i < names.Length; i++)
        {
            Transform t = Path(holder, names[i], typeof(buyCoinButton));
            Button(holder, names[i], t, "Click");
            t.GetComponent<buyCoinButton>().id = i;
            t.GetComponent<buyCoinButton>().cost = costs[i];
        }
        Transform creator = Path(holder, "buyShapeCreator", typeof(buyCoinButton));   // where ShapeCreator.open sends a player who has not bought it
        Button(holder, "buyShapeCreator", creator, "Click");
        creator.GetComponent<buyCoinButton>().id = 9;
        unset.Add("buyCoinButton.buy");
        unset.Add("StatsManager.inAppProducts");   // null until the store has answered
        extras["blickShower"] = new[] { typeof(tk2dSprite) };   // the doubler's icons, shown where coins are doubled
        Path(camera, "megatokenMenu/holder", typeof(MenuScroller));
        Button(camera, "megatokenMenu/holder/button", camera.FindChild("megatokenMenu"), "Click");
    }
}
