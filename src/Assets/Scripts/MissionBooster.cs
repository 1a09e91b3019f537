/*
 * Animates a tk2dSprite as a progress bar whose current fill, fract, rises at 0.1 per second
 * toward the target nFract set by setFract or fillFract. When the bar reaches full, Update
 * switches to a blink of alternating colors and then empties the bar to zero.
 */
using UnityEngine;
using AssemblyCSharp;

public class MissionBooster : MonoBehaviour {

    private Transform tr;
    private tk2dSprite sp;
    private float fract;
    private float nFract;
    private bool blick;
    private int blickStep;
    private float dt;
	void Start () {
        tr = transform;
        sp = GetComponent<tk2dSprite>();
	}
	
    public void setFract(float f)
    {
        nFract = f;
        fract = f-0.01f;
        blick = false;
    }

    public float fillFract(float f)
    {
        nFract = f;        
        if (f > 1f)
        {
            f = 1f;
        }
        blick = false;
        sp.color = ColorManager.greenOkColor;
        
        // The result is the seconds needed at Update's rate of 0.1 per second; f is capped at 1
        // here, but nFract keeps the raw value. For example, fract 0.3 and f 0.5 give 2.
        return (f-fract)/0.1f;
    }
	void Update () {
        if (blick)
        {
            if (blickStep < 0)
            {
                dt -= Time.deltaTime * 3f;
                if(dt < 0f)
                {
                    dt = 0f;
                    blickStep*=-1;
                    sp.color = Color.white;
                }
            }
            else
            {
                dt += Time.deltaTime * 3f;
                if (dt > 1f)
                {
                    dt = 1f;
                    // blickStep runs -1, 1, -2, 2, -3, 3, -4. Each flip to positive turns the
                    // sprite white and each flip to negative turns it green, with each half
                    // lasting about a third of a second; reaching -4 ends the blink.
                    blickStep = -1 - blickStep;
                    sp.color = ColorManager.greenOkColor;
                }
            }

            if (blickStep <= -4)
            {
                blick = false;
                fract = 0 ;
                nFract = 0;
                tr.localPosition = new Vector3((1f-fract) * -250f, 0f, -0.1f);


                sp.scale = new Vector3(50f * fract, 2f, 1f);
            }
        }
        else
        {
            if (fract < nFract)
            {
                fract += Time.deltaTime * 0.1f;
                if (fract > nFract)
                {
                    fract = nFract;
                }
                if (fract >= 1f)
                {
                    fract = 1f;
                    // Lowers the target by one full bar, for example 1.3 to 0.3, before the blink
                    // starts; the end of the blink then sets it to 0.
                    nFract--;
                    blickStep = -1;
                    dt = 0;
                    blick = true;
                }
                // At fract 0 the sprite sits at x -250 with zero width, and at fract 1 it sits at
                // x 0 with an x scale of 50.
                tr.localPosition = new Vector3((1f - fract) * -250f, 0f, -0.1f);


                sp.scale = new Vector3(50f * fract, 2f, 1f);
            }
        }
	}
}
