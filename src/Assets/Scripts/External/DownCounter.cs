/*
 * Shrinks a sprite's X scale linearly from startSizeX to zero over time seconds, then hides it and
 * calls callBack. startCount resets scale, position and elapsed time and arms Update, which does
 * nothing until then.
 */
using UnityEngine;

public class DownCounter : MonoBehaviour
{
    public tk2dSprite sprite;

    public float startSizeX = 34;
    public float startSizeY = 0.5f;
    public float startPos;

    public float time = 10;
    private float spendTime;
    public System.Action callBack = null;

    bool count = false;

    void Start()
    {
    }

    public void startCount()
    {
        sprite.scale = new Vector3(startSizeX, startSizeY, 1);
        sprite.transform.Translate(startPos - sprite.transform.localPosition.x, 0, 0);
        spendTime = 0;
        sprite.gameObject.SetActive(true);
        count = true;
    }



    void Update()
    {
        if (!count)
        {
            return;
        }

        spendTime += Time.deltaTime;
        if (spendTime > time)
        {
            sprite.gameObject.SetActive(false);
            count = false;

            if (callBack != null)
            {
                callBack();
            }
        }
        else
        {
            // With startSizeX 34, time 10 and 5 seconds elapsed, newX is 17.
            float newX = startSizeX - (startSizeX * spendTime / time);
            sprite.scale = new Vector3(newX, startSizeY, 1);
            // Sets x to startPos minus (startSizeX - newX) / 0.2, e.g. 85 units left when newX is
            // 17.
            sprite.transform.Translate(startPos - sprite.transform.localPosition.x - ((startSizeX - newX) /0.2f), 0, 0);
        }
    }
}
