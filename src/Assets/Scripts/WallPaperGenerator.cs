using UnityEngine;
using System.Collections.Generic;
using System.IO;
using AssemblyCSharp;

public class WallPaperGenerator : MonoBehaviour {
    public StatsManager stats;
    public GameObject missionLeftHolder;
    public tk2dSprite hat;

    public tk2dSprite hero;
    public tk2dTextMesh rankText;
    public tk2dTextMesh mainTitle;
    public tk2dTextMesh rankName;
    public tk2dTextMesh acheave;
    public TransformXMove backButton;
    public TransformXMove saveButton;


    public int[] wallpaperDataColor = new int[PixelWallMenu.limitToPassLevel.Length];
    public int[] wallpaperHat = new int[PixelWallMenu.limitToPassLevel.Length];

    public PixelWallMenu pixelWall;
    float show = 0;

    float updateSteps = 0;

    public List<Transform> pool = new List<Transform>(8);
    int backColor;
    int backAktual;
    public Transform player;
    public tk2dCamera cam;
    public string textureSuffix = "640x960";
    string imgSuffix;

    public Transform gemHolder;
    public Transform holderInCollectibles;
    public GameObject line;
    public tk2dSprite randomWP;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < PixelWallMenu.limitToPassLevel.Length; i++)
        {
            wallpaperDataColor[i] = -1;
            wallpaperHat[i] = -1;
        }

        pool.Add(player);
        for (int i = 1; i < 8; i++) {
            Transform n = GameObject.Instantiate(player) as Transform;
            n.parent = player.parent;
            n.gameObject.SetActive(false);
            pool.Add(n);
        }
        player.gameObject.SetActive(false);

        for (int i = 1; i < 96; i++)
        {
            Transform n;
            if (i == 1)
            {
                n = GameObject.Instantiate(gemHolder) as Transform;
            }
            else
            {
                n = GameObject.Instantiate(gemHolder.GetChild(0)) as Transform;
            }
            n.parent = gemHolder;
        }

        randomWP.scale = new Vector3(5f, (cam.ScaledResolution.y + 20) / 153f, 1);

        float xOffset = 0;
        float yOffset = 0;
        float percX = 1;
        float percY = 1;
        
        if(cam.TargetResolution.x > 640 || cam.TargetResolution.y > 1136){
            if(cam.TargetResolution.x < 768)
            {
                if (cam.TargetResolution.x < 1024)
                {
                    textureSuffix = "768x1024";

                    percX = cam.TargetResolution.x / (768f);
                    percY = cam.TargetResolution.y / (1024f);
                }
            }
            else
            {
                textureSuffix = "1536x2048";
                
                percX = cam.TargetResolution.x / (768f * 2);
                percY = cam.TargetResolution.y / (1024f * 2);
            }

        }
        else if(cam.TargetResolution.y > 960)
        {
            textureSuffix = "640x1136";
            percX = cam.TargetResolution.x / (320f * 2);
            percY = cam.TargetResolution.y / (568f * 2);
        }
        else
        {
            textureSuffix = "640x960";
            percX = cam.TargetResolution.x / (320f * 2);
            percY = cam.TargetResolution.y / (480f * 2);
        }

        xOffset = (1f - percX) / 2;
        yOffset = (1f - percY) / 2;


        Mesh createdMesh = GetComponent<MeshFilter>().mesh;
        createdMesh.Clear();


        createdMesh.vertices = new Vector3[]{
            new Vector3(-cam.ScaledResolution.x / 2, -cam.ScaledResolution.y / 2, -3),
            new Vector3(-cam.ScaledResolution.x / 2, cam.ScaledResolution.y / 2, -3),
            new Vector3(cam.ScaledResolution.x / 2, -cam.ScaledResolution.y / 2, -3),
            new Vector3(cam.ScaledResolution.x / 2, cam.ScaledResolution.y / 2, -3) };

        createdMesh.uv = new Vector2[]{
            new Vector2(xOffset,0),
            new Vector2(xOffset, percY),
            new Vector2((1 -xOffset), 0),
            new Vector2((1 -xOffset), percY)};

        createdMesh.colors = new Color[] { 
            Color.white , Color.white, Color.white, Color.white
        };

        createdMesh.triangles = new int[] {
            0, 3, 1,
            2, 3, 0
        };
        createdMesh.MarkDynamic();

        
	}
    public void startShow(float speed, bool off) {

        show = 0;

        updateSteps = 0;
    }

    public void putBack()
    {

        if (texture != null)
        {
            GetComponent<MeshRenderer>().material.mainTexture = null;
            Resources.UnloadAsset(texture);
            texture = null;
            GetComponent<MeshRenderer>().enabled = false;
        }
    }
    public void setColorBack() {
        if (ColorManager.aktual != backAktual)
        {
            ColorManager.equiped = backAktual;
            ColorManager.switchColor(-1);
            stats.menuManager.gameManager.switchBgColor();
        }
        ColorManager.equiped = backColor;
        Transform line = transform.FindChild("Box(Clone)");
        while (line != null)
        {
            while (line.childCount > 0)
            {
                Transform pix = line.GetChild(0);
                pix.parent = null;
                pix.gameObject.SetActive(false);
                GridData.pool.Push(pix);
            }
            line.parent = null;
            line.gameObject.SetActive(false);
            line.GetComponent<tk2dSprite>().spriteId = 0;

            GridData.pool.Push(line);

            line = transform.FindChild("Box(Clone)");
        }
        
        if(stats.fbCoinsToClaim > 0 && !stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().friendCoinBox.gameObject.activeSelf)
                stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().startFriendsCoinBox();
        stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().checkBurstly();

    }
    public Texture2D texture;
    
    public void prepareDraw(int id, WallpaperButton button)
    {
        List<Transform> boxes = new List<Transform>(PixelWallMenu.limitToPassLevel.Length);
            if (id == 11 || id == 10)
            {
                texture = (Texture2D)Resources.Load((id ==10 ? "wallofshapes-" : "wallpaper-") + textureSuffix);
                GetComponent<MeshRenderer>().enabled = true;
                GetComponent<MeshRenderer>().material.mainTexture = texture;
                imgSuffix = "globalwall";

                randomWP.gameObject.SetActive(false);
                gemHolder.gameObject.SetActive(false);
            }
            else
            {
                GetComponent<MeshRenderer>().enabled = false;
                if (id >= 0)
                {
                    gemHolder.gameObject.SetActive(false);
            
                    hero.gameObject.SetActive(true);
                    int col = PixelWallMenu.colorIdWhenWallCompleted[id];

                    if(col < 0)
                    {
                        col = ColorManager.aktual;
                        PixelWallMenu.colorIdWhenWallCompleted[id] = col;
                    }

                    backColor = ColorManager.equiped;
                    backAktual = ColorManager.aktual;
                    if (col != ColorManager.aktual)
                    {
                        ColorManager.equiped = col;
                        ColorManager.switchColor(-1);
                        stats.menuManager.gameManager.switchBgColor();
                        ColorManager.equiped = backColor;
                    }
                    int hatid = PixelWallMenu.hatsIdWhenWallCompleted[id];
                    if (hatid < 0)
                    {
                        hatid = stats.hats.equiped;
                        PixelWallMenu.hatsIdWhenWallCompleted[id] = hatid;

                    }
                    hat.spriteId = stats.hats.hats[hatid];
                    hat.gameObject.SetActive(hat.spriteId > 1);

                    hero.spriteId = stats.hats.sprites[hatid];
                    rankText.text = string.Format(Language.Get("WALLPAPER_RANK"), id + 1);
                    rankText.Commit();
                    rankText.transform.Translate(0, -96 - rankText.transform.localPosition.y, 0);

                    mainTitle.spacing = 0;
                    mainTitle.text = Language.Get("WALLPAPER_PIXEL");
                    mainTitle.Commit();
                    float widthP = mainTitle.myLineWidth;
                    if (id == 9)
                    {
                        if (Language.CurrentLanguage() == LanguageCode.FR)
                            mainTitle.spacing = 7.5f;
                        else if (Language.CurrentLanguage() == LanguageCode.IT)
                            mainTitle.spacing = 30f;
                        else if (Language.CurrentLanguage() == LanguageCode.DE)
                            mainTitle.spacing = 4f;
                        else if (Language.CurrentLanguage() == LanguageCode.ES)
                            mainTitle.spacing = 15f;
                        else if (Language.CurrentLanguage() == LanguageCode.PT)
                            mainTitle.spacing = 5f;
                        else if (Language.CurrentLanguage() == LanguageCode.ZZ)
                            mainTitle.spacing = 0f;
                        else
                            mainTitle.spacing = 20f;

                        mainTitle.text = Language.Get("WALLPAPER_GOD");
                        mainTitle.Commit();

                        float gtop = cam.ScaledResolution.y / 2 - 80;
                        float gbottom = -cam.ScaledResolution.y / 2 + 40;

                        float gheight = gtop - gbottom;

                        float ggridmarginx = 5f;

                        float ghalfWidth = cam.ScaledResolution.x / 2;

                        int gwallLimit = Mathf.FloorToInt((ghalfWidth - ggridmarginx) / 10) - 4;

                        for (int i = 0; i < 10; i++)
                        {
                            float py;
                            float px;

                            if (button.generated && button.posXw[i] > -10000) {
                                px = button.posXw[i];
                                py = button.posYw[i];
                            } else {
                                py = UnityEngine.Random.Range(0, Mathf.FloorToInt(gheight / 80)) * 20 + gbottom + gheight * (i % 4) / 4;
                                px = UnityEngine.Random.Range(i / 5 == 0 ? (-gwallLimit - 1) / 2 : 8, i / 5 == 0 ? -9 : gwallLimit / 2) * 2 * 10 + ggridmarginx;

                                button.posXw[i] = px;
                                button.posYw[i] = py;
                            }

                            Transform box = AssemblyCSharp.GridData.pool.Pop();
                            box.parent = transform;
                            box.localPosition = new Vector3(px, py, 0);
                            box.GetComponent<tk2dSprite>().spriteId = 23;
                            box.GetComponent<tk2dSprite>().color = Color.white;
                            box.gameObject.SetActive(true);
                        }
                    }

                    randomWP.gameObject.SetActive(id == 9);

                    rankName.spacing = 0;
                    rankName.text = Language.Get("WALLPAPER_RANK_NAME_" + (id + 1));
                    rankName.Commit();

                    if (Language.CurrentLanguage() != LanguageCode.JA && Language.CurrentLanguage() != LanguageCode.KO)
                    {
                        float width = rankName.myLineWidth;
                        if (widthP > width)
                        {
                            float spacing = (widthP - width) / (rankName.text.Length - 1);
                            rankName.text = Language.Get("WALLPAPER_RANK_NAME_" + (id + 1));
                            rankName.spacing = spacing;
                            rankName.Commit();
                        }
                    }

                    rankName.transform.Translate(0, -245 - rankName.transform.localPosition.y, 0);

                    mainTitle.gameObject.SetActive(true);
                    acheave.gameObject.SetActive(true);
                    line.SetActive(true);

                    acheave.text = string.Format(Language.Get("WALLPAPER_OVER_PIXELS"), PixelWallMenu.limitToPassLevel[id]);
                    acheave.Commit();
                    imgSuffix = "pixelWall" + (id + 1);

                    if ((id > 0 && id < 9) || id == 10)
                    {

                        float level = 160 - 80 * ((id + 1) / 11f);
                        float lvl = -level * ((id + 1f) / 2) + 60;

                        int maxGenerated = AssemblyCSharp.gridObjectGenerator.allowedObjects[2].Count + AssemblyCSharp.gridObjectGenerator.allowedObjects[1].Count + AssemblyCSharp.gridObjectGenerator.allowedObjects[0].Count - 1;


                        for (int i = 0; i < id + 1; i++)
                        {
                            Transform parentBox = null;
                            int position2 = 0;
                            LinkedListNode<GridManager.Line> l = stats.menuManager.gameManager.lineOut;

                            AssemblyCSharp.gridObjectGenerator.init(true);
                            int selectObj = i % maxGenerated;
                            int progresses = 0;

                            if(button.generated && button.shapeIDs[i] >= 0) {
                                progresses = AssemblyCSharp.gridObjectGenerator.gridObjects[button.shapeIDs[i]].genFce(l, 5, 0);
                            } else if (selectObj < AssemblyCSharp.gridObjectGenerator.allowedObjects[2].Count)
                            {

                                progresses = AssemblyCSharp.gridObjectGenerator.allowedObjects[2][AssemblyCSharp.gridObjectGenerator.allowedObjects[2].Count - selectObj - 1].genFce(l, 5, 0);
                                button.shapeIDs[i] = AssemblyCSharp.gridObjectGenerator.allowedObjects[2][AssemblyCSharp.gridObjectGenerator.allowedObjects[2].Count - selectObj - 1].type;

                            }
                            else
                            {

                                selectObj -= AssemblyCSharp.gridObjectGenerator.allowedObjects[2].Count;

                                if (selectObj < AssemblyCSharp.gridObjectGenerator.allowedObjects[1].Count)
                                {

                                    progresses = AssemblyCSharp.gridObjectGenerator.allowedObjects[1][AssemblyCSharp.gridObjectGenerator.allowedObjects[1].Count - selectObj - 1].genFce(l, 5, 0);
                                    button.shapeIDs[i] = AssemblyCSharp.gridObjectGenerator.allowedObjects[1][AssemblyCSharp.gridObjectGenerator.allowedObjects[1].Count - selectObj - 1].type;
                                }
                                else
                                {

                                    selectObj -= AssemblyCSharp.gridObjectGenerator.allowedObjects[1].Count;

                                    progresses = AssemblyCSharp.gridObjectGenerator.allowedObjects[0][AssemblyCSharp.gridObjectGenerator.allowedObjects[0].Count - selectObj - 1].genFce(l, 5, 0);
                                    button.shapeIDs[i] = AssemblyCSharp.gridObjectGenerator.allowedObjects[0][AssemblyCSharp.gridObjectGenerator.allowedObjects[0].Count - selectObj - 1].type;
             

                                }

                            }

                            LinkedListNode<GridManager.Line> l2 = l;
                            int addl = 0;

                            for (int j = 0; j < progresses; j++) {

                                while (l2.Value.obstacles.Count > 0)
                                {
                                    int posX = l2.Value.obstacles.Pop();
                                    if (parentBox == null)
                                    {

                                        parentBox = AssemblyCSharp.GridData.pool.Pop();
                                        parentBox.parent = transform;
                                        parentBox.localPosition = new Vector3(((i % 2 == 0) ?
                                            AssemblyCSharp.GridData.posX[0] + posX * 10 :
                                            AssemblyCSharp.GridData.posX[AssemblyCSharp.GridData.posX.Length - 1])
                                            - cam.ScaledResolution.x / 2, lvl + i * level, -1);

                                        parentBox.gameObject.SetActive(true);
                                        position2 = posX;
                                        parentBox.GetComponent<tk2dSprite>().color = ((posX + j + i) % 2 == 0) ? Color.black : ColorManager.black;
                                        boxes.Add(parentBox);

                                    }
                                    else
                                    {
                                        Transform pix = AssemblyCSharp.GridData.pool.Pop();
                                        pix.parent = parentBox;
                                        pix.localPosition = new Vector3((posX - position2) * 10, -j * 10, 0);
                                        pix.gameObject.SetActive(true);

                                        pix.GetComponent<tk2dSprite>().color = ((posX + j + i) % 2 == 0) ? Color.black : ColorManager.black;


                                    }

                                    if (posX > addl)
                                    {
                                        addl = posX;
                                    }
                                    
                                }
                                l2.Value.id = int.MinValue;
                                l2 = l2.Next;
                            }

                            if (i % 2 == 1)
                            {
                                parentBox.Translate((position2 - addl + (addl / 4)) * 10, 0, 0);
                            }
                            else
                            {
                                parentBox.Translate(-(addl / 4) * 10, 0, 0);
                            }
                        }
                        
                    }
                }
                
                else
                {
                    randomWP.gameObject.SetActive(false);
                    gemHolder.gameObject.SetActive(true);
                    hero.gameObject.SetActive(false);

                    int col = -1 -id;

                    if (col < 0)
                    {
                        col = ColorManager.aktual;
                    }
                    
                    
                    backColor = ColorManager.equiped;
                    backAktual = ColorManager.aktual;
                    if (col != ColorManager.aktual)
                    {
                        ColorManager.equiped = col;
                        ColorManager.switchColor(-1);
                        stats.menuManager.gameManager.switchBgColor();
                        ColorManager.equiped = backColor;
                    }
                    
                    rankText.text = Language.Get("WALLPAPER_TREASURE");
                    rankText.Commit();
                    rankText.transform.Translate(0, -156 - rankText.transform.localPosition.y, 0);
                    rankName.spacing = 0;

                    rankName.text = Language.Get("COLLECTIBLE_" + col);
                    rankName.Commit();

                    rankName.transform.Translate(0, -220 - rankName.transform.localPosition.y, 0);


      
                    mainTitle.gameObject.SetActive(false);
                    acheave.gameObject.SetActive(false);
                    line.SetActive(false);

                    CollectibleItem ci = holderInCollectibles.GetChild(0).GetComponent<CollectibleItem>();
                    for (int i = 0; i < holderInCollectibles.childCount; i++) {
                        ci = holderInCollectibles.GetChild(i).GetComponent<CollectibleItem>();
                        if (ci.colorId == col)
                        {
               
                            break;
                        }
                    }

                    ci.preparDraw();
                    
                    for (int i = 0; i < CollectibleItem.GEMLIMIT[ci.colorId]; i++)
                    {
                        Transform target;
                        Transform child;
                        if (i == 0)
                        {
                            target = gemHolder;
                            child = ci.gem.transform;

                            target.localPosition = child.localPosition * 3 + new Vector3(col == 8 ? -5 : -15, 5);
                            
                        }
                        else
                        {
                            target = gemHolder.GetChild(i - 1);
                            child = ci.gem.transform.GetChild(i - 1);
                            target.gameObject.SetActive(true);
                            target.localPosition = child.localPosition * 3;
                        }
                        
                        if (child.GetComponent<tk2dSprite>().color.a == 0)
                            target.GetComponent<tk2dSprite>().color = child.GetComponent<tk2dSprite>().color;
                        else if (child.GetComponent<tk2dSprite>().color == Color.white || child.GetComponent<tk2dSprite>().color == ColorManager.oddColor)
                            target.GetComponent<tk2dSprite>().color = ColorManager.whitetransparent;
                        else if (child.GetComponent<tk2dSprite>().color == ColorManager.whitetransparent || child.GetComponent<tk2dSprite>().color == ColorManager.evenColor)
                            target.GetComponent<tk2dSprite>().color = Color.white;
                        else
                            target.GetComponent<tk2dSprite>().color = Color.black;
                    }

                    for (int i = CollectibleItem.GEMLIMIT[ci.colorId]; i < 96; i++)
                    {
                        gemHolder.GetChild(i - 1).gameObject.SetActive(false);
                    }
                    
                    imgSuffix = "collectible" + (col + 1);

                }
                float otop = cam.ScaledResolution.y / 2 - 80;
                float obottom = -cam.ScaledResolution.y / 2 + 40;

                float oheight = otop - obottom;

                float gridmarginx = 5f;

                float ohalfWidth = cam.ScaledResolution.x / 2;

                int wallLimit = Mathf.FloorToInt((ohalfWidth - gridmarginx) / 10) - 4;

                for (int i = 0; i < pool.Count; i++)
                {
                    float py;
                    float px;

                    if (button.generated && button.posX[i] > -10000) {
                        px = button.posX[i];
                        py = button.posY[i];
                    } else {
                        py = UnityEngine.Random.Range(0, Mathf.FloorToInt(oheight / 80)) * 20 + obottom + oheight * (i % 4) / 4;
                        px = UnityEngine.Random.Range(i / 4 == 0 ? (-wallLimit - 1) / 2 : 8, i / 4 == 0 ? -9 : wallLimit / 2) * 2 * 10 + gridmarginx;

                        for (int j = 0; j < boxes.Count; j++)
                        {
                            if (Mathf.Abs(boxes[j].localPosition.x - px) < 150)
                            {
                                if (boxes[j].localPosition.y + 15 > py)
                                {
                                    if (boxes[j].localPosition.y - 180 < py)
                                    {
                                        if (px < 0)
                                        {
                                            float xt = 0;
                                            float yt = 0;
                                            float y = 0;


                                            for (int k = 0; k < boxes[j].childCount; k++)
                                            {
                                                if (boxes[j].GetChild(k).localPosition.x >= xt)
                                                {
                                                    xt = boxes[j].GetChild(k).localPosition.x;
                                                    yt = boxes[j].GetChild(k).localPosition.y;
                                                }

                                                if (boxes[j].GetChild(k).localPosition.y < y)
                                                {
                                                    y = boxes[j].GetChild(k).localPosition.y;
                                                }
                                            }

                                            if (boxes[j].localPosition.x + xt >= px)
                                            {
                                                if (boxes[j].localPosition.y + y - 65 < py)
                                                {
                                                    if (boxes[j].localPosition.y + 15 > py)
                                                    {
                                                        px = boxes[j].localPosition.x + xt + 10;
                                                        py = boxes[j].localPosition.y + yt + 2;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float xt = 0;
                                            float xy = 0;
                                            float y = 0;

                                            for (int k = 0; k < boxes[j].childCount; k++)
                                            {
                                                if (boxes[j].GetChild(k).localPosition.x <= xt)
                                                {
                                                    xt = boxes[j].GetChild(k).localPosition.x;
                                                    xy = boxes[j].GetChild(k).localPosition.y;
                                                }

                                                if (boxes[j].GetChild(k).localPosition.y < y)
                                                {
                                                    y = boxes[j].GetChild(k).localPosition.y;
                                                }
                                            }


                                            if (boxes[j].localPosition.x + xt - 10 <= px)
                                            {
                                                if (boxes[j].localPosition.y + y - 65 < py)
                                                {
                                                    if (boxes[j].localPosition.y + 15 > py)
                                                    {
                                                        px = boxes[j].localPosition.x + xt - 10;
                                                        py = boxes[j].localPosition.y + xy + 2;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                
                            }
                        }

                        button.posX[i] = px;
                        button.posY[i] = py;
                    }
                    pool[i].gameObject.SetActive(true);
                    pool[i].localPosition = new Vector3(px, py, 0);
                }
            }

        show = float.MinValue;
        updateSteps = -2147483648;

        backButton.allowDeactive = true;
        backButton.reset();

        float posO = -120;
        LanguageCode langC = Language.CurrentLanguage();
        if (langC == LanguageCode.FR || langC == LanguageCode.DE || langC == LanguageCode.PT)
        {
            posO = -160;
        }else if(langC == LanguageCode.IT)
        {
            posO = -50;
        }else if(langC == LanguageCode.ES || langC == LanguageCode.JA)
        {
            posO = -60;
        }else if(langC == LanguageCode.KO)
        {
            posO = -40;
        }else if(langC == LanguageCode.ZH || langC == LanguageCode.ZZ)
        {
            posO = 20;
        }
        saveButton.targetXpos = posO;
        saveButton.offXpos = posO + 10;
        saveButton.baseXpos = 200;
        saveButton.allowDeactive = true;
        saveButton.reset();
    }

    public void moveAgainBack() {
        float posH = -120;
        LanguageCode langC = Language.CurrentLanguage();
        if (langC == LanguageCode.FR || langC == LanguageCode.DE || langC == LanguageCode.PT)
        {
            posH = -160;
        }else if(langC == LanguageCode.IT)
        {
            posH = -50;
        }else if(langC == LanguageCode.ES || langC == LanguageCode.JA)
        {
            posH = -60;
        }else if(langC == LanguageCode.KO)
        {
            posH = -40;
        }else if(langC == LanguageCode.ZH || langC == LanguageCode.ZZ)
        {
            posH = 20;
        }
        saveButton.targetXpos = posH;
        saveButton.offXpos = posH + 10;
        saveButton.baseXpos = 200;
        saveButton.allowDeactive = true;
        saveButton.reset();
        saveButton.allowDeactive = false;
        saveButton.gameObject.SetActive(true);
        saveButton.start();
    }

    public void save() {
#if UNITY_ANDROID
        if(!Prime31.EtceteraAndroid.saveImageToGallery(Application.persistentDataPath + "/wallpaper-" +  imgSuffix + ".png", "Dead Pixel wallpaper"))
        {
            stats.dialog.initDialog(Language.Get("FAILED_WALLPAPER_SAVE"),Language.Get("OK"), string.Empty, null, 0, string.Empty, null, 0, string.Empty, -1);
        }
        else
#endif
        {
            saveButton.allowDeactive = true;
            saveButton.baseXpos = saveButton.GetComponent<Transform>().localPosition.x;
            saveButton.targetXpos = 210;
            saveButton.offXpos = 200;
            saveButton.reset();
            saveButton.start();
        }
    }

	
	// Update is called once per frame
	void Update () {
        show += Time.deltaTime;
        if (updateSteps > -10)
        {
            updateSteps += 1f;
        }
        if (updateSteps == 3)
        {
            if (missionLeftHolder.activeSelf)
            {
                updateSteps = 2;
            }
            else
            {
                if (GetComponent<MeshRenderer>().enabled)
                {
                    System.IO.File.WriteAllBytes(Application.persistentDataPath + "/wallpaper-" + imgSuffix + ".png", texture.EncodeToPNG());
                }
                else
                {
                    Application.CaptureScreenshot("wallpaper-" + imgSuffix + ".png");
                }
                updateSteps = 4;
            }
        }

        if(show >= 1)
            if (updateSteps > 15)
            {
                updateSteps = -2147483648;
                backButton.allowDeactive = false;
                saveButton.allowDeactive = false;
                saveButton.gameObject.SetActive(true);
                backButton.gameObject.SetActive(true);

                backButton.start();
                saveButton.start();
            }
	}

}
