/*
 * Drives the main menu's background animation and its button effects. Start fills two static pools
 * with deactivated prefab instances, places the noAdsInApp button for the current language, and
 * hides objects that depend on accepted terms. Each frame, Update takes objects from those pools
 * on random timers and attaches completion callbacks to them. It also restarts slide and blink
 * effects at random intervals and asks the menu for offers once, 2.5 seconds after startShow.
 * reshowButton shows the noAdsInApp button only when the stats manager already holds the matching
 * in-app product. Because the pools are static, they are shared by every instance and outlive it,
 * so Start refills them only when they run low.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Objekt tolja a gombokat es a menu hareketeit
/// </summary>
public class MainMenuUpdater : MonoBehaviour
{
    public TransformYMove playerPrefab;
    public tk2dAnimatedSprite animPrefab;
  
    /// <summary>
    /// Static pools of deactivated objects. Update assigns backToPool as each player's callback,
    /// and stopAnim pushes finished sprites back into animPool.
    /// </summary>
    public static Stack<TransformYMove> playerPool = new Stack<TransformYMove>();
    public static Stack<tk2dAnimatedSprite> animPool = new Stack<tk2dAnimatedSprite>();

    /// <summary>
    /// Each timer pair compares elapsed seconds against a threshold that is re-randomized after it
    /// fires.
    /// </summary>
    private float nextPlayertime = 2f;
    private float fromLastPlayer = 0;
    
    private float nextAnimTime = 0.25f;
    private float fromLastAnim = 0;

    private float nextMove = 1.25f;
    private float fromLastMove = 0;

    public TransformXMove t1;
    public TransformXMove t2;
    public AplhaBlick a1;

    /// <summary>
    /// The group blink fires after more than 6 seconds. The counter then restarts at a random 0 to
    /// 3 seconds, so the next blink follows 3 to 6 seconds later.
    /// </summary>
    private int ldbblickTimeLimit = 6;
    private float fromLastLdbBlick = 0f;
    private float ldbBlickStartAdd = 3f;
    public AplhaBlick[] aLdb;

    public float timeFromMenuStart = 0;
    public MenuManager menu;

    /// <summary>
    /// Used as the sprite's animationCompleteDelegate. It hides the finished sprite and returns it
    /// to animPool for reuse.
    /// </summary>
    public void stopAnim(tk2dAnimatedSprite sprite, int clipId)
    {
        sprite.gameObject.SetActive(false);
        animPool.Push(sprite);
    }
    public GameObject[] termsDeactivate;

    public tk2dSprite[] iOsAndroidChange;
    public GameObject [] onlyAndroid;

    public GameObject[] androidTermsDeactivate;
    public Transform[] androidChangePos;
    public Vector3[] newAndroidPos;

    public Transform frMove;
    public TextUpdater hihgScoreText;
    public TransformXMove noAdsInApp;

    /// <summary>
    /// Copied in order onto iOsAndroidChange.
    /// </summary>
    private int[] spriteIDs = new int[] { 32, 33 };

    void Start()
    {
        if (noAdsInApp != null)
        {
            noAdsInApp.gameObject.SetActive(false);
            // Languages without a case here keep the positions set in the inspector.
            switch (Language.CurrentLanguage())
            {
                case LanguageCode.FR :
                    noAdsInApp.targetXpos = -45;
                    noAdsInApp.offXpos = -30;
                    break;
                case LanguageCode.KO:
                    noAdsInApp.targetXpos = -60;
                    noAdsInApp.offXpos = -45;
                    break;
                case LanguageCode.JA:
                case LanguageCode.ZZ:
                    noAdsInApp.targetXpos = -75;
                    noAdsInApp.offXpos = -55;
                    break;
                case LanguageCode.PT:
                    noAdsInApp.targetXpos = -75;
                    noAdsInApp.offXpos = -65;
                    break;
                case LanguageCode.IT:
                case LanguageCode.DE:
                case LanguageCode.ES:
                    noAdsInApp.targetXpos = -75;
                    noAdsInApp.offXpos = -70;
                    break;
            }
        }

        // Filled only when the pool is empty. Each of the 20 instances is pushed back 50 units
        // along z.
        if (playerPool.Count < 1)
        {
            for (int i = 0; i < 20; i++)
            {
                TransformYMove tym = (TransformYMove)Instantiate(playerPrefab);
                tym.gameObject.SetActive(false);
                tym.transform.Translate(0, 0, -50);
                playerPool.Push(tym);
            }
        }

        // Any count below 8 adds 20 more instances, so the pool can grow beyond 20.
        if (animPool.Count < 8)
        {
            for (int i = 0; i < 20; i++)
            {
                tk2dAnimatedSprite tka = (tk2dAnimatedSprite)Instantiate(animPrefab);
                tka.gameObject.SetActive(false);
                animPool.Push(tka);
            }
        }
        fromLastPlayer = 0;

        if (!MenuManager.TermsOK)
        {
            for (int i = termsDeactivate.Length, j = 0; j < i; j++)
            {
                termsDeactivate[j].SetActive(false);
            }

            for (int i = 0; i < androidTermsDeactivate.Length; i++)
            {
                androidTermsDeactivate[i].SetActive(false);
            }
        }

        // Bounded by the shorter of the two arrays.
        for (int i = 0; i < iOsAndroidChange.Length && i < spriteIDs.Length; i++)
        {
            iOsAndroidChange[i].spriteId = spriteIDs[i];
        }

        // newAndroidPos must be at least as long as androidChangePos, or indexing it throws.
        for (int i = 0; i < androidChangePos.Length; i++)
        {
            androidChangePos[i].localPosition = newAndroidPos[i];
        }
    }

    public void startShow()
    {
        // Restarts the 2.5 second countdown that Update uses before calling tryActiveOffers.
        timeFromMenuStart = 0;
        noAdsInApp.gameObject.SetActive(false);
    }
    public void reshowButton(float speed = 0, bool off = false)
    {
        if (noAdsInApp != null && menu != null)
        {
            int index = -1;
            StatsManager sm = menu.gameManager.stats;

            // Once the offer is bought, or the server disallows ads, the button stays hidden.
            if (sm.buyNoOffer || !sm.menuManager.gameManager.burstly.showAddsAllowdFromServer)
            {
                noAdsInApp.gameObject.SetActive(false);
                return; 
            }

            // The search runs only when more than one product is listed, so a single-product list
            // leaves index at -1.
            if (sm.inAppProducts != null && sm.inAppProducts.Count > 1)
            {
                for (int i = 0; i < sm.inAppProducts.Count; i++)
                {
                    if (sm.inAppProducts[i].productId == buyCoinButton.INAPP_NAMES[10])
                    {
                        index = i;
                        break;
                    }
                }
            }

            // When the product is missing, the list is requested again and the button stays hidden
            // until a later call finds it.
            if (index < 0)
            {
                sm.getInappproducts();
                noAdsInApp.gameObject.SetActive(false);
            }
            else if (!noAdsInApp.gameObject.activeSelf)
            {
                noAdsInApp.reset();
                noAdsInApp.start();
                noAdsInApp.gameObject.SetActive(true);
            }
        }
    }

    public int onlySome = -1;
    // Update is called once per frame
    void Update()
    {
        LanguageCode currLan = Language.CurrentLanguage();
        if (currLan == LanguageCode.FR || currLan == LanguageCode.DE || currLan == LanguageCode.IT || currLan == LanguageCode.PT)
        {
            if (hihgScoreText != null)
            {
                // When the two objects overlap (horizontal gap under 375 and vertical gap under
                // 35), both are moved to fixed local positions.
                if (frMove.position.x - hihgScoreText.transform.position.x < 375)
                {
                    if (hihgScoreText.transform.position.y - frMove.transform.position.y < 35)
                    {
                        frMove.localPosition = new Vector3(145, 180, 0);
                        hihgScoreText.transform.localPosition = new Vector3(74, -50, 0);
                    }
                }
            }
        }
        
        if (timeFromMenuStart > 2.5f && menu != null)
        {
            menu.tryActiveOffers();
            // float.MinValue stays far below 2.5 even after deltaTime is added, so offers are
            // tried only once until startShow resets the timer.
            timeFromMenuStart = float.MinValue;
        }

        timeFromMenuStart += Time.deltaTime;
        fromLastPlayer += Time.deltaTime;

        if (fromLastPlayer > nextPlayertime && playerPool.Count > 0)
        {
            fromLastPlayer = 0f;
            // The integer Range excludes its maximum, giving 5 to 19, so the delay is 0.5 to 1.9
            // seconds.
            nextPlayertime = Random.Range(5, 20) / 10f;
            TransformYMove tm = playerPool.Pop();
            if (tm != null)
            {
                tm.transform.parent = transform;
                tm.cb = tm.backToPool;
                tm.gameObject.SetActive(true);
                // The x value picks a random grid column and subtracts this object's local x to
                // get a position relative to its parent.
                tm.startMove(GridData.posX[Random.Range(0,GridData.posX.Length)] - transform.localPosition.x, Random.Range(600, 650), Random.Range(-650, -600), 1.0f, 0, -1.0f);
            }
        }

        fromLastAnim += Time.deltaTime;
        if (fromLastAnim > nextAnimTime)
        {
            // One tenth of the scaled height. Scaled back by 10, the offset spans half the screen
            // height either way; a height of 960 gives camheight 96 and an offset from -480 to
            // 480.
            float camheight = transform.parent.GetComponent<tk2dCamera>().ScaledResolution.y / 10;
            fromLastAnim = 0;
            // Spawns 1 to 4 sprites per burst, or fewer if the pool runs out.
            int hh = Random.Range(1, 5);
            for (int i = 0; i < hh && animPool.Count > 0; i++)
            {
                tk2dAnimatedSprite tm = animPool.Pop();
                Vector3 v = new Vector3(GridData.posX[Random.Range(0, GridData.posX.Length)], transform.position.y + Random.Range(-camheight / 2, camheight / 2) * 10, 0.5f);
                tm.transform.position = v;
                tm.transform.parent = transform;
                tm.animationCompleteDelegate = stopAnim;
                tm.gameObject.SetActive(true);
                tm.Play();
            }
        }

        fromLastMove += Time.deltaTime;
        if (fromLastMove > nextMove)
        {
            // Restarts only when neither slider is moving and a1 is not already blinking.
            if(t1 != null && t2 != null && a1 != null && !t1.moveIn && !t1.moveOut && !t2.moveIn && !t2.moveOut && !a1.started)
            {
                t1.againEfect();
                t2.againEfect();
                a1.startBlick();
            }

            fromLastMove = 0f;
            // The next attempt comes after 1.75 to 3.5 seconds.
            nextMove = Random.value * 1.75f + 1.75f;
        }

        if (aLdb.Length > 0)
        {
            fromLastLdbBlick += Time.deltaTime;
            if (fromLastLdbBlick > ldbblickTimeLimit)
            {
                // The second element decides whether the whole group is already blinking.
                if (!aLdb[1].started)
                {
                    for (int i = 0; i < aLdb.Length; i++)
                    {
                        aLdb[i].startBlick();
                    }
                }
                fromLastLdbBlick = Random.value * ldbBlickStartAdd;
            }
        }
    }
}
