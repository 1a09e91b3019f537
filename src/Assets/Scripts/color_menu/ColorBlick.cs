/*
 * Makes the sprite, sliced sprite and text mesh on this object blink by flipping the phase flag
 * odd every blickTime seconds in Update. startBlicking fetches any missing components and starts
 * the timer. stopBlicking only asks for a stop, which happens at the next flip and paints black.
 * endBlickAndSetFirst and resetblick stop at once and set a fixed color. With darkAlpha set, every
 * frame is repainted: either the two colors alternate, or ColorManager.blackTransparent is scaled
 * by the elapsed fraction of the period. Otherwise colors change only at flips and are taken from
 * ColorManager.coloredColor with a random column.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

// просто скрипт, воспроизводящий мигание
public class ColorBlick : MonoBehaviour
{

    private tk2dSprite sprite;
    private tk2dTextMesh txt;
    private tk2dSlicedSprite slicedSprite;
	public bool myColor=true;
	public Color firstColor=Color.black;
	public Color secndColor = Color.white;

    // можно выбрать самому время мигания через инспектор, но 0.2 оптимально
    public float blickTime;
    public bool blicking;

    private float fromLastBlick;

    private bool stopBlick;

    private bool odd = false;
    public bool onlyOdd;

    public bool darkAlpha = false;

    void Start()
    {
        sprite = GetComponent<tk2dSprite>();
        txt = GetComponent<tk2dTextMesh>();
        slicedSprite = GetComponent<tk2dSlicedSprite>();
    }

    public void restartBlick()
    {
        // Setting the timer to a full period makes the next Update flip at once; odd starts false,
        // so the first flip lands on the odd phase.
        fromLastBlick = blickTime;
        odd = false;
    }

    public void stopBlicking()
    {
        stopBlick = true;
    }

    public void startBlicking(float startDelay= 0f, bool setOdd=false)
    {        
        if(!blicking){
            // The delay is applied only when not already blinking, so a repeated call keeps the
            // current phase; with startDelay 0.5 and blickTime 0.2 the first flip comes after 0.7
            // s.
            fromLastBlick = -startDelay;
        }

        if (setOdd)
            odd = true;

        stopBlick = false;

        blicking = true;
            
        if (sprite == null)
            sprite = GetComponent<tk2dSprite>();
        if (txt == null)
            txt = GetComponent<tk2dTextMesh>();
        if (slicedSprite == null)
            slicedSprite = GetComponent<tk2dSlicedSprite>();
    }

    //устанавливает первый цвет и прекращает мигание (или перекрывает первый процесс мигания)
	public void endBlickAndSetFirst() {

		blicking = false;
        stopBlick = false;

		fromLastBlick = 0;
        if (sprite != null)
			sprite.color = firstColor;
		if (txt != null) {
            // In onlyOdd mode the blink is carried by the text's mySecondColor, so that is what
            // gets reset instead of the main color.
            if (onlyOdd)
                txt.mySecondColor = firstColor;
            else
                txt.color = firstColor;

            txt.Commit ();
		}
        if (slicedSprite != null)
            slicedSprite.color = firstColor;

	}

    public void resetblick()
    {
        blicking = false;
        stopBlick = false;

        fromLastBlick = 0;
        // Everything goes black except a sliced sprite in myColor mode, which gets firstColor.
        if (sprite != null)
            sprite.color = ColorManager.black;
        if (txt != null)
        {
            txt.color = ColorManager.black;

            txt.Commit();
        }
        if (slicedSprite != null)
        {
	        if (myColor)
			{
					slicedSprite.color = firstColor;
			}
			else
			{
				 slicedSprite.color = ColorManager.black;
			
			}
        }
    }

    #region update 

    void Update()
    {
        // This branch never reads stopBlick and returns early; it keeps running until blicking is
        // cleared by endBlickAndSetFirst or resetblick.
        if (blicking && darkAlpha)
        {


            fromLastBlick += Time.deltaTime;
            if (fromLastBlick >= blickTime)
            {
                odd = !odd;
                // Subtracting the period instead of zeroing keeps the remainder so the fade stays
                // smooth; with blickTime 0.2 and 0.23 elapsed the timer becomes 0.03.
                fromLastBlick -= blickTime;
            }
                
			if ((sprite) != null)
				if(myColor)
				{
					sprite.color = odd ? firstColor :secndColor;
				}
				else
				{
					// Multiplying a Color by a float scales every channel, alpha included; in the
					// odd phase the factor rises from 0 to 1, otherwise it falls from 1 to 0.
					sprite.color =  ColorManager.blackTransparent* (odd ? fromLastBlick/blickTime : 1f - fromLastBlick/blickTime);
				}
            if (slicedSprite != null)
			{
	                if (myColor)
					{

						slicedSprite.color = odd ? firstColor :secndColor;
					}
					else
					{
						slicedSprite.color = ColorManager.blackTransparent* (odd ? fromLastBlick/blickTime : 1f - fromLastBlick/blickTime);
					}

			}
            if (txt != null)
            {
                  if (myColor)
					{
						if (onlyOdd)
						{
							Color scol =odd ? firstColor :secndColor;
							// Only RGB blinks here; the text's current second-color alpha is kept.
							scol.a=txt.mySecondColor.a;
							txt.mySecondColor =scol;
							txt.setTextDirty();

						}			
						else
						{
								txt.color = odd ? firstColor :secndColor;
						}
					}
					else
					{
						txt.color = ColorManager.blackTransparent* (odd ? fromLastBlick/blickTime : 1f - fromLastBlick/blickTime);
					}
               
                txt.Commit();

            }

            return;
        }

        if (blicking)
        {
            fromLastBlick += Time.deltaTime;
            if (fromLastBlick >= blickTime)
            {
                odd = !odd;

                if (stopBlick)
                {
                    blicking = false;
                    if (sprite != null)
                        sprite.color = ColorManager.black;

                    if (txt != null)
                    {
                        txt.color = ColorManager.black;
                        txt.Commit();

                    }

                    if (slicedSprite != null)
                        slicedSprite.color = ColorManager.black;
                }
                else
                {
					if (myColor)
					{
						if (sprite != null)
							sprite.color = odd ? firstColor : ColorManager.coloredColor[onlyOdd ? 1 : 0, UnityEngine.Random.Range(0, 2)];

						if (slicedSprite != null)
							slicedSprite.color = odd ? firstColor : ColorManager.coloredColor[onlyOdd ? 1 : 0, UnityEngine.Random.Range(0, 2)];

						if (txt != null)
						{
							txt.color = odd ? firstColor : ColorManager.coloredColor[onlyOdd ? 1 : 0, UnityEngine.Random.Range(0, 2)];
							txt.Commit();
						}
					}
					else
					{
						// One shared random column keeps sprite, sliced sprite and text the same
						// color on this flip.
						int til = UnityEngine.Random.Range(0, 2);

						if (sprite != null)
							sprite.color = ColorManager.coloredColor[(odd || onlyOdd) ? 1 : 0, til];

						if (slicedSprite != null)
							slicedSprite.color = ColorManager.coloredColor[(odd || onlyOdd) ? 1 : 0, til];

						if (txt != null)
						{
							txt.color = ColorManager.coloredColor[(odd || onlyOdd) ? 1 : 0, til];
							txt.Commit();
						}
					}

                }

                // Unlike the darkAlpha branch, any overshoot past blickTime is dropped here.
                fromLastBlick = 0;


            }
        }
    }
    #endregion

}
