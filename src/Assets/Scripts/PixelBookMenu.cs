/*
 * Runs a book-style menu screen holding wallpaper, stats, collectible and shape-creator buttons.
 * prepareDraw rebuilds the screen each time it is drawn: it places the shape-creator button, fills
 * its icon with pooled blocks, refreshes the "new" badges through setNew, tints icon backgrounds,
 * and copies the current color's collectible gem pattern into a preview. Awake pre-builds the 96
 * preview gem sprites that prepareDraw fills. On screens whose scaled height is under 1000, Start
 * and camTranslate move low buttons upward. Blocks move between GridData.pool and the icon only
 * through putBack and setShapeCreatorButton.
 */
using UnityEngine;
using AssemblyCSharp;

public class PixelBookMenu : MonoBehaviour 
{

    public tk2dSprite wallpaperIcoBg;
    public tk2dSprite[] statsIcoBg;
    public Transform collectibleButtom;
    public tk2dCamera cam;
    public Transform holder;
    public Transform holderInCollectibles;
    public tk2dSprite gem;
    public PixelWallSelect pixelwalls;
    /// <summary>
    /// Returns every block under the "ico" child to GridData.pool after resetting its scale,
    /// calling clear and deactivating it. Detaching a child shifts the indices, so the loop always
    /// takes child 0 until none remain.
    /// </summary>
    public void putBack()
    {
        Transform ico = shapeCreatorButton.FindChild("ico");
        while (ico.childCount > 0) 
        {
            Transform t = ico.GetChild(0);
            t.localScale = Vector3.one;
            t.GetComponent<BoxScript>().clear();
            t.parent = null;
            t.gameObject.SetActive(false);
            GridData.pool.Push(t);
        }
    }
    
    public void setShapeCreatorButton()
    {
        // Emptying the icon first keeps repeated calls from stacking pieces, because each call
        // pops 12 new blocks.
        putBack();
        
        Transform ico = shapeCreatorButton.FindChild("ico");
        // Each pass pops four blocks, one toward each diagonal, so three passes draw an X of 12
        // blocks. For example, i = 2 gives offsets of ±50 on both axes.
        for (int i = 0; i < 3; i++) 
        {
            Transform t = GridData.pool.Pop();
            t.parent = ico;
            t.localPosition = new Vector3(-10 + -20 * i, -10 + -20 * i,0.1f);
            t.gameObject.SetActive(true);
            t.GetComponent<tk2dSprite>().color = ColorManager.coloredColor[1,0];
            t.GetComponent<tk2dSprite>().scale = new Vector3(2,2,1);
            
            t = GridData.pool.Pop();
            t.parent = ico;
            t.localPosition = new Vector3(10 + 20 * i, -10 + -20 * i,0.1f);
            t.gameObject.SetActive(true);
            t.GetComponent<tk2dSprite>().color = ColorManager.coloredColor[1,0];
            t.GetComponent<tk2dSprite>().scale = new Vector3(2,2,1);
            
            t = GridData.pool.Pop();
            t.parent = ico;
            t.localPosition = new Vector3(-10 + -20 * i, 10 + 20 * i,0.1f);
            t.gameObject.SetActive(true);
            t.GetComponent<tk2dSprite>().color = ColorManager.coloredColor[1,0];
            
            t.GetComponent<tk2dSprite>().scale = new Vector3(2,2,1);
            
            t = GridData.pool.Pop();
            t.parent = ico;
            t.localPosition = new Vector3(10 + 20 * i, 10 + 20 * i,0.1f);
            t.gameObject.SetActive(true);
            t.GetComponent<tk2dSprite>().color = ColorManager.coloredColor[1,0];
            t.GetComponent<tk2dSprite>().scale = new Vector3(2,2,1);
        }
        // Bit 2 of versionData decides whether the shared "new" label is moved onto this button at
        // (115,113) or hidden.
        if ((pixelwalls.stats.versionData & 2) > 0)
        {
            ico = pixelwalls.stats.hats.newLabelFirst;
            ico.parent = shapeCreatorButton;
            ico.localPosition = new Vector3(115,113,-0.2f);
            ico.gameObject.SetActive(true);
        }
        else
        {
            pixelwalls.stats.hats.newLabelFirst.gameObject.SetActive(false);
        }
    }
    
    public WallpaperMenu wallpapermenu;
    public void clickGlobalWall()
    {
        // With no valid Facebook session, only the reminder dialog is shown. Its callback forwards
        // the choice and subscribes the login failure and success handlers.
        if (!FacebookAndroid.isSessionValid()) {
            pixelwalls.stats.dialog.initFacebookReminder(delegate(int num, string str) {
                pixelwalls.stats.facebookLoginConfirmed(num, str);            

                FacebookManager.loginFailedEvent += pixelwalls.stats.facebookPixelwallError;
                FacebookManager.sessionOpenedEvent += pixelwalls.stats.facebookPixelwallOK;
            }, null, false, pixelwalls.stats.anyConnectedToFB);
            return;
        }
        pixelwalls.pixelWall.preparGlobalWall(MenuManager.menus.mainMenu);            
        // The stored flags are saved and then restored after initPixelWallMenu. While that call
        // runs, the field reads -1, which has every bit set.
        int id =  pixelwalls.stats.menuManager.isSeeMenuTutorial;
        pixelwalls.stats.menuManager.isSeeMenuTutorial = -1;
        
        pixelwalls.stats.menuManager.initPixelWallMenu();
        pixelwalls.stats.menuManager.isSeeMenuTutorial = id;
        
        
        // The sign bit marks that the global wall tutorial has been shown, so the dialog appears
        // only until this bit is set.
        if ((pixelwalls.stats.menuManager.isSeeMenuTutorial & int.MinValue) == 0)
        {
            pixelwalls.stats.dialog.initDialogMenuTutorial(Language.Get("MENU_TUTORIAL_TITLE_GLOBALWALL"), Language.Get("MENU_TUTORIAL_TEXT_GLOBALWALL"), Language.Get("OK"), MenuManager.menus.none, null);
            pixelwalls.stats.menuManager.isSeeMenuTutorial |= int.MinValue;
        }
        
    }


    void Awake()
    {
        // The clone becomes child 0 of gem, and the loop adds 94 copies of that child. That gives
        // gem 95 children, or 96 slots counting gem itself, which matches the bound of 96 in
        // prepareDraw.
        tk2dSprite a = (tk2dSprite)Instantiate(gem);
        a.transform.parent = gem.transform;
        a.transform.localPosition = Vector3.zero;
        Transform t;
        for (int i = 2; i < 96; i++) 
        {
            t = (Transform)Instantiate(gem.transform.GetChild(0));
            t.parent = gem.transform;
            t.localPosition = Vector3.zero;
        }
        
    }
    public Transform wallpaperButton;
    public Transform shapeCreatorButton;
    
    void Start()
    {
        // Only holder's children present at Start are shifted here. Anything parented to holder
        // later needs its own camTranslate call.
        if (cam.ScaledResolution.y < 1000) {
            
            for (int i = 0; i < holder.childCount; i++) 
            {
                camTranslate(holder.GetChild(i));
            }
        }
    }
    
    private void camTranslate(Transform t)
    {
        if (cam.ScaledResolution.y >= 1000) {
            return;
        }
        // The second test reads the position after the first move, so a button far enough down is
        // moved twice.
        if (t.localPosition.y < -300)
        {
            t.Translate(0,20,0);
        }
        if (t.localPosition.y < -600)
        {
            t.Translate(0,20,0);
        }
    }
    
    /// <summary>
    /// Lights three badges, which requires news to have at least three entries. news[0] marks an
    /// unseen wall level whose colored-pixel threshold has been reached. news[1] comes from the
    /// wallpaper menu. news[2] marks an uncollected collectible whose color has reached its gem
    /// limit. Returns true if any badge is lit.
    /// </summary>
    public bool setNew()
    {
        bool ret = false;
        bool b = false;
        int i = 0;
        for (i = 0; i < pixelwalls.see.Length; i++) 
        {
            if (!pixelwalls.see[i] && pixelwalls.stats.allColoretPixels >= PixelWallMenu.limitToPassLevel[i])
            {
                ret = true;
                break;
            }
        }
        
        news[0].SetActive(ret);
        b = wallpapermenu.haveNew();
        news[1].SetActive(b);
        ret |= b;
        // b is cleared so that news[2] reflects only the collectible check.
        b = false;
        
        CollectibleItem a;
        int id;
        for (i = 0; i < holderInCollectibles.childCount; i++) 
        {
            a = holderInCollectibles.GetChild(i).GetComponent<CollectibleItem>();
            id = a.colorId;
            if (!a.collected && ColorManager.sets[id].collectibleCollected >= CollectibleItem.GEMLIMIT[id])
            {
                b = true;
                break;
            }
        }
        
        news[2].SetActive(b);
        return ret || b;
    }
    
    public UnityEngine.GameObject[] news;
    public void prepareDraw()
    {
        shapeCreatorButton.gameObject.SetActive(true);
        shapeCreatorButton.parent = holder;
        shapeCreatorButton.localPosition = new Vector3(150,-860,0);
        
        // The button joins holder after Start has run, so it is aligned and then given the
        // short-screen shift itself. At y -860 it passes at least the first check.
        shapeCreatorButton.GetComponent<ShopAligner>().align();
        
        camTranslate(shapeCreatorButton);
        
        
        setShapeCreatorButton();
        int i = 0;
        for (i = 0; i < holder.childCount; i++) 
        {
            holder.GetChild(i).localScale = Vector3.one;
        }
        
        
        setNew();
        
        
        
        wallpaperIcoBg.color = ColorManager.coloredColor[1,1];
        for (i = 0; i < statsIcoBg.Length; i++) 
        {
            // (i+1)%2 alternates the column index, giving 1, 0, 1, 0 across the stats icons.
            statsIcoBg[i].color = ColorManager.coloredColor[1,(i+1)%2];
        }
        for (i = 0; i < holderInCollectibles.childCount; i++)
        {
            CollectibleItem a = holderInCollectibles.GetChild(i).GetComponent<CollectibleItem>();
            a.preparDraw();
            // Only the collectible for ColorManager.aktual is copied into the preview, and the
            // loop stops after the first match.
            if (a.colorId == ColorManager.aktual)
            {
                gem.transform.localPosition = a.localPos;
                Transform left,right;	int j;
                for (j = 0; j < CollectibleItem.GEMLIMIT[a.colorId]; j++)
                {
                    
                    // Slot 0 pairs gem with a.gem. Slot j pairs gem's child j-1 with a.gem's child
                    // j-1.
                    if (j == 0)
                    {
                        left = gem.transform;
                        right = a.gem.transform;
                    }else
                    {
                        left = gem.transform.GetChild(j-1);
                        right = a.gem.transform.GetChild(j-1);
                    }
                    left.gameObject.SetActive(true);
                    
                    left.localPosition = right.localPosition;
                    // Fully transparent colors are copied as they are. White or oddColor maps to
                    // oddColor, and whitetransparent or evenColor maps to evenColor. Any other
                    // color becomes black.
                    if (right.GetComponent<tk2dSprite>().color.a == 0)
                    {
                        left.GetComponent<tk2dSprite>().color = right.GetComponent<tk2dSprite>().color;
                    }else if (right.GetComponent<tk2dSprite>().color == Color.white || right.GetComponent<tk2dSprite>().color == ColorManager.oddColor)
                    {
                        left.GetComponent<tk2dSprite>().color = ColorManager.oddColor;
                    }else if (right.GetComponent<tk2dSprite>().color == ColorManager.whitetransparent || right.GetComponent<tk2dSprite>().color == ColorManager.evenColor)
                    {
                        left.GetComponent<tk2dSprite>().color = ColorManager.evenColor;
                        
                    }else
                    {
                        left.GetComponent<tk2dSprite>().color = Color.black;
                        
                    }
                    
                }
                // Slots past the limit are hidden. With a limit of 10, children 9 through 94 are
                // deactivated, so a preview left over from another color does not show through.
                for (j = CollectibleItem.GEMLIMIT[a.colorId]; j < 96; j++)
                {
                    gem.transform.GetChild(j-1).gameObject.SetActive(false);
                }
                break;
            }
        }
        
        
    }
    void Update()
    {
        
    }
}
