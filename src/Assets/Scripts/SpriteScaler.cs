/*
 * Pulses an effect with two alternating sprites: sprite[0] shrinks from maxSize toward baseSize as
 * its alpha falls from 1 toward 0.1, and once it nears baseSize sprite[1] starts shrinking and
 * shows. When sprite[0] drops below baseSize the two swap, and the finished one is hidden and
 * reset to maxSize. startAnimToSize grows sprite[0] up to maxSize first.
 */
using UnityEngine;

public class SpriteScaler : MonoBehaviour
{

	public const float speedUp = 10;
	public tk2dSprite[] sprite;
	public Color baseColor = Color.white;

    public bool startAnim = false;

	public float baseSize = 0.5f;
	public float maxSize = 5;
	float diff = 2.5f;
	float seeLimit = 0.75f;
	public float sps = 3;
    public float sas = 4.5f;
    
    public void startAnimToSize(float s)
    {
        startAnim = true;
        ((MeshRenderer)sprite[1].GetComponent(typeof(MeshRenderer))).enabled = false;
        sprite[0].scale = new Vector3(0.1f * s, 0.1f * s, 1);
        sprite[0].color = baseColor = Color.white;
        setSize(s);
        sas = (maxSize - (0.1f * s)) * 2;
    }

	public void setSize (float s)
	{
		// maxSize - 2 * baseSize stays constant across calls; with defaults 0.5 and 5 and s = 2:
		// maxSize 6, baseSize 1, diff 5, seeLimit about 1.52, sps about 3.33.
		maxSize = s + maxSize - baseSize * 2;
		baseSize = s / 2;
		diff = maxSize - baseSize;
		seeLimit = diff/3.3f;
		sps = (maxSize - baseSize) / 1.5f;
	}

	void Update ()
	{
        if (startAnim)
        {
            float scale = sprite[0].scale.x + Time.deltaTime * sas;
            if (scale >= maxSize)
            {
                scale = maxSize;
                startAnim = false;
            }
            sprite[0].scale = new Vector3(scale, scale, 1);
        }
        else
        {
            float scale = sprite[0].scale.x;
            if (scale > maxSize)
                scale -= Time.deltaTime * sps * speedUp;
            else
                scale -= Time.deltaTime * sps;

            if (scale < baseSize)
            {
                tk2dSprite t = sprite[0];
                sprite[0] = sprite[1];
                sprite[1] = t;

                scale = sprite[0].scale.x - Time.deltaTime * sps;

                ((MeshRenderer)t.GetComponent(typeof(MeshRenderer))).enabled = false;
                t.scale = new Vector3(maxSize,maxSize,1);
            }

            sprite[0].scale = new Vector3(scale, scale, 1);

            Color c = baseColor;
            c.a = 0.1f + 0.9f * ((scale - baseSize) / diff);
            sprite[0].color = c;

            if (scale < baseSize + seeLimit)
            {
                scale = sprite[1].scale.x - Time.deltaTime * sps;

                c.a = 0.1f + 0.9f * ((scale - baseSize) / diff);
                sprite[1].scale = new Vector3(scale, scale, 1);
                sprite[1].color = c;
                ((MeshRenderer)sprite[1].GetComponent(typeof(MeshRenderer))).enabled = true;

            }
            else
            {
                sprite[1].scale = new Vector3(maxSize, maxSize, 1);
            }
        }
	}
}
