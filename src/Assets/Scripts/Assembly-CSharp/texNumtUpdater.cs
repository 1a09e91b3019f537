/*
 * Animates a number label counting toward val, one step every updateStep seconds, and calls cb
 * once when the label reaches val. While the counter is unblocked and sound effects are on, it
 * also plays a tick every 0.05 seconds. reset jumps straight to a value and looks up the text mesh
 * that Update writes to, so reset must be called before val changes.
 */
using UnityEngine;

public class texNumtUpdater : MonoBehaviour
{
    public delegate void callback();
    public callback cb;
    public int val;
    int displayed;
    float fromLastUpdate;
    public float updateStep;
    public bool blocked = false;
    public AudioClip sound;
    public float soundTime = 0f;

    const int largeStep = 10;
    const int largeDiff = 30;
    const int megaStep = 84;
    const int megaDiff = 200;

    tk2dTextMesh txt;

    // Use this for initialization
    void Start()
    {
    }

    public void reset(int num)
    {
        displayed = num;
        val = num;
        fromLastUpdate = 0;
        if (txt == null)
        {
            txt = transform.GetComponent<tk2dTextMesh>();
        }
        txt.text = displayed.ToString();
        txt.Commit();
        soundTime = 0;
    }

    public bool displayedVal()
    {
        return val == displayed;
    }

    // Update is called once per frame
    void Update()
    {
        if (blocked)
        {
            return;
        }
        fromLastUpdate += Time.deltaTime;
        if (displayed != val && fromLastUpdate >= updateStep)
        {
            fromLastUpdate = 0;
            if (val > displayed)
            {
                // Steps grow with distance: 1, plus 10 while more than 30 remain after that, plus
                // 84 while more than 200 remain. Counting from 0 toward 500, the first tick gives
                // 1, then 11, then 95. Once 31 or fewer remain each step is 1, so val is never
                // overshot.
                displayed += 1;
                if (val > displayed + largeDiff)
                {
                    displayed += largeStep;
                }
                if (val > displayed + megaDiff)
                {
                    displayed += megaStep;
                }
            }
            else
            {
                displayed -= 1;
                if (val < displayed - largeDiff)
                {
                    displayed -= largeStep;
                }
                if (val < displayed - megaDiff)
                {
                    displayed -= megaStep;
                }
            }
            txt.text = displayed.ToString();
            txt.nonRecomputeCommit();
            if (cb != null && displayed == val)
            {
                cb();
                cb = null;
            }
        }
        if (sound != null && StatsManager.sfxSet == 1)
        {
            soundTime -= Time.deltaTime;
            if (soundTime <= 0)
            {
                GetComponent<AudioSource>().PlayOneShot(sound);
                soundTime = 0.05f;
            }
        }
    }
}
