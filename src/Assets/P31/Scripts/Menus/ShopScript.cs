/*
 * Lays out and pools the shape shop's scrolling list, which shows either built-in shapes grouped
 * by gridObjectGenerator.sortedObjects or the player's own shapes from
 * gridObjectGenerator.myShapes. init precomputes every built-in slot position and fills a
 * screen-sized pool of ShopItem buttons. setDefaultCreated and prepareStart switch modes and reset
 * scroll limits. hideOffScreen, hooked as the scroller's move callback, pools buttons outside the
 * visible band and places pooled buttons on newly visible slots; ShopItem gets own shapes as 100
 * plus their myShapes index and built-in ones by type.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

public class ShopScript : MonoBehaviour
{

    public const float pixelWallSave = 0.5f;
    public Transform prefab;
    public Transform holder;
    /// <summary>
    /// Local Y of each built-in shape slot, in sorted category order; parallel to indexses.
    /// </summary>
    float[] posY;
    public MenuScroller scroller;
    public StatsManager stats;
    public DialogContainer dialog;
    public MenuManager menuManager;
    public tk2dTextMesh boughtFromAll;
    /// <summary>
    /// Inactive, unparented ShopItem buttons; hideOffScreen and hideShop push onto it, and
    /// hideOffScreen pops one whenever a slot scrolls into view.
    /// </summary>
    public Stack<Transform> unusedButtons;
    /// <summary>
    /// Recomputed in init as two buttons per 290-unit row, enough rows to cover screen height plus
    /// 260; height 960 gives ceil(1220/290) = 5 rows, so 10 buttons. Also sizes the nowHere array
    /// in hideOffScreen.
    /// </summary>
    public static int ButtonstCount = 10;

    public bool allowClick
    {
        get { return scroller.allowClick; }
    }

    /// <summary>
    /// Shape type shown at each sorted slot, so indexses[i] together with posY[i] describes one
    /// built-in item.
    /// </summary>
    int[] indexses;

    public tk2dTextMesh topRankText;
    public int rankNumber = 0;

    public Transform[] categoryBG;
    public tk2dTextMesh[] categoryText;
    public tk2dTextMesh[] categoryProgres;
    public tk2dSprite[] booster;
    public tk2dSlicedSprite defaultSprite;
    public tk2dSlicedSprite createdSprite;
    public tk2dTextMesh defaultText, createdtText;

    public bool defaultShapeShowed = false;

    /// <summary>
    /// Header Y for each built-in category, overwritten by init and only read in built-in mode.
    /// </summary>
    float[] categoryY = new float[] { 0, 10, 15 };
    /// <summary>
    /// Header Y for each own-shape category, recomputed in setDefaultCreated; an empty category
    /// adds no height, so it shares the next header's Y.
    /// </summary>
    float[] categoryMY = new float[] { 0, 10, 20 };
    /// <summary>
    /// Y of the first item row under each own-shape header, 195 below the header.
    /// </summary>
    float[] categoryFirstStart = new float[] { 5, 15, 25 };
    /// <summary>
    /// Index in myShapes where each category begins; hideOffScreen subtracts it to get an item's
    /// slot within its category.
    /// </summary>
    int[] categoryFirstIndex = new int[] { -1, -1, -1 };
    /// <summary>
    /// Own shapes per category, filled by setDefaultCreated; a zero hides that header.
    /// </summary>
    int[] inCategory = new int[3];

    float defaultMax, ownMax;

    public Transform shapeCreatorButton;

    /// <summary>
    /// Visible height used for scroll limits; init sets it to the scaled resolution height plus any
    /// override's vertical pixel offset divided by its scale.
    /// </summary>
    private float yRes = 960;
    public float camScale = 1;

    /// <summary>
    /// float.MinValue means no pending position; any larger value makes prepareStart move the
    /// holder to that Y once and then reset it.
    /// </summary>
    public float holderPos = float.MinValue;

    void Start()
    {
    }

    /// <summary>
    /// "d" selects built-in shapes and any other value the player's own; nothing happens when that
    /// mode is already shown, so the scroll position is kept.
    /// </summary>
    public void setDefaultCreated(string param)
    {
        bool showDefault = param == "d";
        if (showDefault != defaultShapeShowed)
        {
            defaultShapeShowed = showDefault;
            if (!defaultShapeShowed)
            {

                // The scans below rely on the sort grouping myShapes as auto, then small, then
                // big: each loop stops at the first shape of another category, leaving i at the
                // start of the next group.
                gridObjectGenerator.myShapes.Sort();
                categoryMY[0] = categoryY[0];
                categoryFirstStart[0] = posY[indexses[0]];
                categoryFirstIndex[0] = 0;


                int i = 0;
                for (; i < gridObjectGenerator.myShapes.Count; i++)
                {
                    if (gridObjectGenerator.myShapes[i].category != gridObjectGenerator.GridObject.Category.auto)
                        break;
                }

                inCategory[0] = i;

                if (i == 0)
                    categoryFirstIndex[0] = -1;

                categoryFirstIndex[1] = i;
                for (; i < gridObjectGenerator.myShapes.Count; i++)
                {
                    if (gridObjectGenerator.myShapes[i].category != gridObjectGenerator.GridObject.Category.small)
                        break;
                }
                inCategory[1] = i - inCategory[0];
                if (i == 0 || i == categoryFirstIndex[0])
                    categoryFirstIndex[1] = -1;

                categoryFirstIndex[2] = i;
                for (; i < gridObjectGenerator.myShapes.Count; i++)
                {
                    if (gridObjectGenerator.myShapes[i].category != gridObjectGenerator.GridObject.Category.big)
                        break;
                }
                inCategory[2] = i - inCategory[1] - inCategory[0];
                if (i == 0 || i == categoryFirstIndex[0] || i == categoryFirstIndex[1])
                    categoryFirstIndex[2] = -1;



                // Each non-empty category adds 110 for its header plus 290 per row of two, and the
                // first non-empty category reserves one extra slot. Example: 3 auto shapes give
                // (3+2)/2 = 2 rows, so add = -110 - 580 = -690 and the small header sits 690 below
                // the auto header.
                float add = -110;
                if (inCategory[0] > 0)
                {
                    add -= ((inCategory[0] + 2 /* kvoli tlacitku create new v prazdnej kat*/) / 2) * 290;// 195 + 95
                    categoryFirstStart[0] = categoryMY[0] - 195;
                }
                else
                {
                    add = 0;
                }


                categoryMY[1] = categoryMY[0] + add;
                add = -110;
                if (inCategory[1] > 0)
                {
                    add -= ((inCategory[1] + (inCategory[0] == 0 ? 2 : 1) /* kvoli tlacitku create new v prazdnej kat*/) / 2) * 290;// 195 + 95
                    categoryFirstStart[1] = categoryMY[1] - 195;
                }
                else
                {
                    add = 0;
                }

                categoryMY[2] = categoryMY[1] + add;
                add = -110;
                if (inCategory[2] > 0)
                {
                    add -= ((inCategory[2] + (inCategory[0] == 0 && inCategory[1] == 0 ? 2 : 1) /* kvoli tlacitku create new v prazdnej kat*/) / 2) * 290;// 195 + 95
                    categoryFirstStart[2] = categoryMY[2] - 195;
                }
                else
                {
                    add = 0;
                }

                // The scroll range ends one visible height above the bottom of the last category;
                // a short list is clamped to minTranslateY.
                scroller.maxTranslateY = -(categoryMY[2] + add) - yRes;
                if (scroller.maxTranslateY < scroller.minTranslateY)
                    scroller.maxTranslateY = scroller.minTranslateY;


                ((PixelBookMenu)menuManager.pixelBook.GetComponent(typeof(PixelBookMenu))).setShapeCreatorButton();

                // The create button takes the left slot of the first row, which is why
                // hideOffScreen shifts the category starting at myShapes index 0 by one slot.
                shapeCreatorButton.parent = holder;

                if (gridObjectGenerator.myShapes.Count == 0)
                    shapeCreatorButton.localPosition = new Vector3(posX[0], categoryFirstStart[0] + 80, 0);
                else
                    shapeCreatorButton.localPosition = new Vector3(posX[0], categoryMY[0] - 195, 0);


                shapeCreatorButton.gameObject.SetActive(true);
            }
            else
            {
                shapeCreatorButton.gameObject.SetActive(false);
                // Back to built-in shapes: restore the limit computed in init, with 10 as the
                // smallest allowed maximum.
                scroller.maxTranslateY = defaultMax;
                if (scroller.maxTranslateY < 10)
                    scroller.maxTranslateY = 10;
            }
            // The scroll is reset before hideOffScreen measures visibility, so every button of the
            // previous mode is pooled and the new mode's visible slots are filled from the top.
            scroller.resetPos();
            checkAllItems();
            hideOffScreen();
            setTopButtons();
        }

    }

    /// <summary>
    /// Setting the flag true first guarantees setDefaultCreated sees a mode change and rebuilds the
    /// own-shape layout before the scroll to the shape.
    /// </summary>
    public void showOwnShape(gridObjectGenerator.OwnShape shape)
    {
        defaultShapeShowed = true;
        setDefaultCreated("c");

        int index = gridObjectGenerator.myShapes.FindIndex(obj => { return obj == shape; });
        int cat = (int)shape.category;
        // Same slot math as hideOffScreen: the category starting at index 0 is shifted one slot
        // for the create button, and the row is inCat / 2 at 290 per row.
        int inCat = index - categoryFirstIndex[cat];
        if (categoryFirstIndex[cat] == 0)
            inCat++;

        float pY = categoryFirstStart[cat] - 290 * (inCat / 2);
        // Translating by -hY leaves the holder at -pY - 320, so the shape's row ends 320 units
        // below the holder origin.
        float hY = pY + holder.localPosition.y + 320;


        holder.Translate(0, -hY, 0);
        hideOffScreen();

    }

    /// <summary>
    /// Highlights the tab matching the current mode and fades the other tab's sprite and label;
    /// Commit applies each text color change.
    /// </summary>
    public void setTopButtons()
    {
        if (defaultShapeShowed)
        {
            createdSprite.color = ColorManager.transparent;
            defaultSprite.color = ColorManager.enableColor;

            defaultText.color = Color.white;
            defaultText.Commit();
            createdtText.color = ColorManager.whitetransparent;
            createdtText.Commit();

        }
        else
        {
            createdSprite.color = ColorManager.enableColor;
            defaultSprite.color = ColorManager.transparent;

            defaultText.color = ColorManager.whitetransparent;
            defaultText.Commit();
            createdtText.color = Color.white;
            createdtText.Commit();
        }

    }

    float[] posX;

    public void putBack()
    {
        hideShop();
    }

    int[] categoryNums = new int[3];

    public void init(int inLine, float stepSize)
    {
        tk2dCamera cam = ((Camera)this.transform.parent.GetComponent(typeof(Camera))).GetComponent<tk2dCamera>();
        // Two columns at plus and minus halfShapeWidth, moved by shapeOffset: screens up to 650
        // scaled units wide get -140 and 160, wider ones -174 and 174.
        float halfShapeWidth = 140 + 10;
        float shapeOffset = 10;
        if (cam.ScaledResolution.x > 650)
        {
            shapeOffset = 0;
            halfShapeWidth = 174;
        }
        if (cam.currentResolutionOverride != null)
            camScale = cam.currentResolutionOverride.scale;
        else
            camScale = 1;

        int index = -1;

        posY = new float[gridObjectGenerator.gridObjects.Count];
        indexses = new int[gridObjectGenerator.gridObjects.Count];

        // Each pooled ShopItem receives stepSize via prepareInit and links back to stats and this
        // shop.
        ButtonstCount = Mathf.CeilToInt((cam.ScaledResolution.y + 260) / (290)) * 2;

        unusedButtons = new Stack<Transform>(ButtonstCount);
        for (int i = 0; i < ButtonstCount; i++)
        {
            Transform t = (Transform)Instantiate(prefab);
            t.name = "ShopTest";
            t.gameObject.SetActive(false);
            t.parent = null;
            t.position = new Vector3(200, 0, -5);
            ((ShopItem)t.GetComponent(typeof(ShopItem))).prepareInit(stepSize);
            ((ShopItem)t.GetComponent(typeof(ShopItem))).stats = stats;
            ((ShopItem)t.GetComponent(typeof(ShopItem))).shop = this;
            t.gameObject.SetActive(false);
            unusedButtons.Push(t);
        }
        // Each header sits 195 above its first row, rows are 290 apart, and the next header starts
        // 205 below the last row. Example: header at -185, shapes 0-1 at -380, 2-3 at -670, next
        // header at -875.
        float startAddPos = -185;
        for (int i2 = 0; i2 < gridObjectGenerator.sortedObjects.Length; i2++)
        {
            categoryY[i2] = startAddPos;
            startAddPos -= 195;
            float lastPos = 0;
            for (int j2 = 0; j2 < gridObjectGenerator.sortedObjects[i2].Count; j2++)
            {
                // indexses is filled in sortedObjects order, so arrays sized from
                // gridObjects.Count must hold the total of all sorted lists.
                indexses[++index] = gridObjectGenerator.sortedObjects[i2][j2].type;
                posY[index] = startAddPos - (j2 / 2) * 290;
                lastPos = posY[index];
            }
            startAddPos = lastPos - 195 - 10;
        }



        posX = new float[2];
        posX[0] = -halfShapeWidth + shapeOffset;
        posX[1] = halfShapeWidth + shapeOffset;

        yRes = cam.ScaledResolution.y + (cam.currentResolutionOverride != null ? cam.currentResolutionOverride.offsetPixels.y / cam.currentResolutionOverride.scale : 0);
        // startAddPos now lies 205 below the last row; the limit lets that point scroll up to the
        // bottom of the visible height.
        defaultMax = -startAddPos - yRes;
        scroller.maxTranslateY = defaultMax;

        if (scroller.maxTranslateY < 10)
            scroller.maxTranslateY = 10;

        // From here on every scroller move reruns the visibility pass.
        scroller.moveCallback = hideOffScreen;
    }

    public void showDialog()
    {
        dialog.initDialogMenuTutorial(Language.Get("SHAPE_INFO_TITLE"), Language.Get("SHAPE_INFO_TEXT"), Language.Get("OK"), MenuManager.menus.shapeShop);
    }


    /// <summary>
    /// Keeps only buttons for visible slots of the current mode attached to holder, reusing them
    /// through unusedButtons instead of instantiating new ones.
    /// </summary>
    public void hideOffScreen()
    {

        int index = -1;
        int[] nowHere = new int[ButtonstCount];


        for (int i = 0; i < holder.GetChildCount(); i++)
        {

            Transform t = holder.GetChild(i);
            // Headers and the create button are holder children too, but are not pooled items.
            if (t.name == "categoryBG" || t.name == "button-CreateShape")
                continue;

            float local = t.localPosition.y + holder.localPosition.y;
            // A button is pooled when it is above 90 or below screen height plus 170, or when its
            // itemIndex belongs to the other mode.
            if (local > 90 || local < -(scroller.cam.ScaledResolution.y + 170) || ((((ShopItem)t.GetComponent(typeof(ShopItem))).itemIndex >= 100 && defaultShapeShowed) || (((ShopItem)t.GetComponent(typeof(ShopItem))).itemIndex < 100 && !defaultShapeShowed)))
            {
                ((ShopItem)t.GetComponent(typeof(ShopItem))).hide();
                t.parent = null;
                t.gameObject.SetActive(false);
                unusedButtons.Push(t);
                // Setting parent to null removes the child from holder, so the next child has
                // moved into index i.
                i--;
                continue;
            }

            nowHere[++index] = ((ShopItem)t.GetComponent(typeof(ShopItem))).itemIndex;
        }
        // Unused entries become -1 instead of staying 0, so a shape whose index is 0 is not taken
        // as already shown.
        for (int i = index + 1; i < nowHere.Length; i++)
            nowHere[i] = -1;


        for (int i = 0; i < (defaultShapeShowed ? posY.Length : gridObjectGenerator.myShapes.Count); i++)
        {
            bool isHere = false;
            for (int j = 0; j < nowHere.Length; j++)
            {
                // Built-in mode matches by shape type, own mode by 100 plus the myShapes index,
                // the same values passed to showItem.
                if (nowHere[j] == indexses[i] && defaultShapeShowed || nowHere[j] == 100 + i && !defaultShapeShowed)
                {
                    isHere = true;
                    break;
                }
            }
            if (isHere)
                continue;


            if (!defaultShapeShowed)
            {
                int cat = (int)gridObjectGenerator.myShapes[i].category;
                int inCat = i - categoryFirstIndex[cat];
                if (categoryFirstIndex[cat] == 0)
                    inCat++;

                float pY = categoryFirstStart[cat] - 290 * (inCat / 2);
                float hY = pY + holder.localPosition.y;
                // Spawn limits (70 and screen height plus 150) lie 20 units inside the removal
                // limits, so a newly placed button is not pooled again on the next pass.
                if (hY >= 70)
                    continue;
                if (hY <= -(scroller.cam.ScaledResolution.y + 150))
                    continue;

                Transform t = unusedButtons.Pop();
                t.parent = holder;
                // Column comes from inCat % 2; with the create-button shift, shape 0 of the first
                // category lands in the right column.
                t.localPosition = new Vector3(posX[inCat % 2], pY, 0.5f);
                ((ShopItem)t.GetComponent(typeof(ShopItem))).showItem(100 + i);
                t.gameObject.SetActive(true);
            }
            else
            {
                float hY = posY[i] + holder.localPosition.y;
                if (hY >= 70)
                    continue;
                if (hY <= -(scroller.cam.ScaledResolution.y + 150))
                    continue;

                Transform t = unusedButtons.Pop();
                t.parent = holder;
                t.localPosition = new Vector3(posX[i % 2], posY[i], 0.5f);
                ((ShopItem)t.GetComponent(typeof(ShopItem))).showItem(indexses[i]);
                t.gameObject.SetActive(true);

            }
        }
        if (defaultShapeShowed)
        {
            // Built-in mode reuses only categoryBG[0], moving it to each header in range in turn,
            // so the last category in view wins.
            bool showAny = false;
            for (int i = 0; i < categoryY.Length; i++)
            {
                float hY = categoryY[i] + holder.localPosition.y;
                if (hY >= 80)
                    continue;
                if (hY <= -(scroller.cam.ScaledResolution.y + 160))
                    continue;

                showAny = true;
                categoryBG[0].localPosition = new Vector3(0, categoryY[i], -0.5f);
                categoryText[0].text = Language.Get("SHAPES_CATEGORY_" + i);
                categoryText[0].Commit();
                categoryProgres[0].text = string.Format("{0} / {1}", categoryNums[i], gridObjectGenerator.sortedObjects[i].Count);
                categoryProgres[0].Commit();
                // The bar width follows the unbought fraction. Example: scaled width 640 with 5 of
                // 10 bought gives xBoost 0.5, scale = (80 + 320) / 10 = 40, placed at x = 400 -
                // 200 = 200.
                float xBoost = 1 - ((float)categoryNums[i] / gridObjectGenerator.sortedObjects[i].Count);
                float scale = ((800 - scroller.cam.ScaledResolution.x) / 2 + xBoost * scroller.cam.ScaledResolution.x) / 10;
                booster[0].scale = new Vector3(scale, 6, 1);
                booster[0].transform.localPosition = new Vector3(400 - scale * 5, 0, -0.1f);
                booster[0].gameObject.SetActive(true);
            }
            categoryBG[0].gameObject.SetActive(showAny);
            categoryBG[1].gameObject.SetActive(false);
            categoryBG[2].gameObject.SetActive(false);
        }
        else
        {
            // Own mode gives every category its own header at categoryMY, hidden when off screen
            // or empty, with the shape count as progress and no bar.
            for (int i = 0; i < categoryBG.Length; i++)
            {
                float hY = categoryMY[i] + holder.localPosition.y;
                if (hY >= 80 || hY <= -(scroller.cam.ScaledResolution.y + 160) || inCategory[i] == 0)
                {
                    categoryBG[i].gameObject.SetActive(false);
                    continue;
                }
                categoryBG[i].localPosition = new Vector3(0, categoryMY[i], -0.5f);
                categoryText[i].text = Language.Get("SHAPES_CATEGORY_" + i);
                categoryText[i].Commit();
                categoryProgres[i].text = inCategory[i].ToString();
                categoryProgres[i].Commit();

                booster[i].gameObject.SetActive(false);


                categoryBG[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Resets to built-in mode and its scroll limit, recomputes the rank, restores a pending
    /// holderPos, then places visible buttons and tab colors.
    /// </summary>
    public void prepareStart()
    {
        defaultShapeShowed = true;
        scroller.maxTranslateY = defaultMax;
        if (scroller.maxTranslateY < 10)
            scroller.maxTranslateY = 10;



        // -1 recomputes the rank without changing any category counter.
        recomputeRankNumber(-1);

        scroller.resetPos();
        checkAllItems();


        if (holderPos > float.MinValue)
        {
            holder.Translate(0, holderPos - holder.localPosition.y, 0);
            holderPos = float.MinValue;
        }



        hideOffScreen();
        setTopButtons();

    }


    /// <summary>
    /// Scrolls so the shape's row sits 310 below the holder origin: posY -670 gives scrollTo 360. A
    /// target past maxTranslateY is clamped, and a type not found leaves the view unchanged.
    /// </summary>
    public void selectItem(gridObjectGenerator.GridObject shape)
    {
        for (int i = 0; i < indexses.Length; i++)
        {
            if (shape.type == indexses[i])
            {
                float scrollTo = -310 - posY[i];
                if (scrollTo > scroller.maxTranslateY)
                    scrollTo = scroller.maxTranslateY;

                holder.Translate(0, scrollTo - holder.localPosition.y, 0);
                hideOffScreen();
                break;
            }
        }
    }

    /// <summary>
    /// Pools every item button, hides the create button and calls PixelBookMenu.putBack for it;
    /// headers stay attached.
    /// </summary>
    public void hideShop()
    {

        for (int i = 0; i < holder.GetChildCount(); i++)
        {

            Transform t = holder.GetChild(i);
            if (t.name == "categoryBG")
                continue;
            if (t.name == "button-CreateShape")
            {
                t.gameObject.SetActive(false);
                ((PixelBookMenu)menuManager.pixelBook.GetComponent(typeof(PixelBookMenu))).putBack();
                continue;
            }
            ((ShopItem)t.GetComponent(typeof(ShopItem))).hide();
            t.parent = null;
            t.gameObject.SetActive(false);
            unusedButtons.Push(t);
            // Detaching shifted the next child into index i.
            i--;
        }
    }

    /// <summary>
    /// A num of 0 or more counts one more bought shape in that category and updates the shared
    /// header's bar and progress text; rankNumber is then recomputed from scratch.
    /// </summary>
    public void recomputeRankNumber(int num = -1)
    {

        if (num >= 0)
        {
            categoryNums[num]++;
            float xBoost = 1 - ((float)categoryNums[num] / gridObjectGenerator.sortedObjects[num].Count);
            float scale = ((800 - scroller.cam.ScaledResolution.x) / 2 + xBoost * scroller.cam.ScaledResolution.x) / 10;
            booster[0].scale = new Vector3(scale, 6, 1);
            booster[0].transform.localPosition = new Vector3(400 - scale * 5, 0, -0.1f);
            categoryProgres[0].text = string.Format("{0} / {1}", categoryNums[num], gridObjectGenerator.sortedObjects[num].Count);
            categoryProgres[0].Commit();
        }

        rankNumber = 0;
        int[] pixelCounts = new int[3];
        int[] percentCounts = new int[3];
        // Only bought and equipped built-in shapes and enabled own shapes count; each adds one to
        // its category count and its pixels to the category total.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < gridObjectGenerator.sortedObjects[i].Count; j++)
            {
                if (gridObjectGenerator.sortedObjects[i][j].bought && gridObjectGenerator.sortedObjects[i][j].equiped)
                {
                    percentCounts[i]++;
                    pixelCounts[i] += gridObjectGenerator.sortedObjects[i][j].pixels;
                }
            }

        }
        for (int i = 0; i < gridObjectGenerator.myShapes.Count; i++)
        {
            if (gridObjectGenerator.myShapes[i].enabled)
            {
                int cat = (int)gridObjectGenerator.myShapes[i].category;
                percentCounts[cat]++;
                pixelCounts[cat] += gridObjectGenerator.myShapes[i].pixels;
            }
        }
        float[] animationPixels = new float[] { 10.5f, 26.5f, 92 };
        float[] maxPercents = new float[] { 1.2f, 1.1f, 1.05f };
        float[] pixels = new float[3];
        for (int i = 0; i < 3; i++)
        {
            if (percentCounts[i] > 0)
            {
                // Average pixels per counted shape divided by the category constant, capped per
                // category; a category with nothing counted stays 0. Example: category 0 with 2
                // shapes totaling 21 pixels gives 21 / (2 * 10.5) = 1.0, under its 1.2 cap.
                pixels[i] = pixelCounts[i] / (percentCounts[i] * animationPixels[i]);
                if (pixels[i] > maxPercents[i])
                    pixels[i] = maxPercents[i];
            }
        }

        // Categories 0 and 1 add only past their thresholds, while category 2 always adds pixels
        // times 15. Continuing the example, 1.0 in category 0 adds 2.5: above 1.3 for rank 1 but
        // short of 5.6.
        float rankPixels = 0;

        if (pixels[0] > 0.76f)
            rankPixels += (pixels[0] * 10 - 7.5f);
        if (pixels[1] > 0.87)
            rankPixels += (pixels[1] * 30 - 25.8f);
        rankPixels += (pixels[2] * 15);

        // rankNumber ends between 0 and 4 and indexes the rank label key and
        // ColorManager.rankColor in checkAllItems.
        if (rankPixels > 1.3)
            rankNumber++;
        if (rankPixels > 5.6)
            rankNumber++;
        if (rankPixels > 11.5)
            rankNumber++;
        if (rankPixels > 16)
            rankNumber++;

    }

    /// <summary>
    /// Refreshes item texts and recounts purchases per category into categoryNums, which the header
    /// bars read, then rewrites the summary and rank labels.
    /// </summary>
    public void checkAllItems()
    {
        int count = 0;
        for (int i = 0; i < holder.GetChildCount(); i++)
        {
            Transform t = holder.GetChild(i);
            if (t.name == "categoryBG" || t.name == "button-CreateShape")
                continue;
            ((ShopItem)t.GetComponent(typeof(ShopItem))).showText();
        }

        for (int i = 0; i < categoryNums.Length; i++)
        {
            categoryNums[i] = 0;
        }

        for (int i = 0; i < gridObjectGenerator.gridObjects.Count; i++)
        {
            if (gridObjectGenerator.gridObjects[i].bought)
            {
                count++;
                categoryNums[(int)gridObjectGenerator.gridObjects[i].category]++;
            }
        }
        // Built-in mode shows bought over total and own mode only the own-shape count;
        // string.Format ignores the surplus argument in that case.
        boughtFromAll.text = string.Format(defaultShapeShowed ? "{0}  {1} / {2}" : "{0}   {1}", Language.Get("SHAPES"), defaultShapeShowed ? count : gridObjectGenerator.myShapes.Count, indexses.Length);
        boughtFromAll.scale = new Vector3(0.8f, 0.8f, 1);
        boughtFromAll.Commit();

        topRankText.text = string.Format(Language.Get("SHAPE_COMBINATION"), Language.Get("SHAPE_RANK_" + rankNumber));
        topRankText.color = ColorManager.rankColor[rankNumber];
        topRankText.Commit();
    }

}
