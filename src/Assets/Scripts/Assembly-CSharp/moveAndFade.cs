/*
 * Repeatedly fades a sprite out while sliding it. After a pause of timeBetween seconds, alpha
 * falls from 1 to 0 and local y moves from startY to targetY over timeToDo seconds, for example y
 * 30 halfway with the defaults, and then the cycle repeats. restart jumps to the end of a cycle,
 * so the next frame shows the sprite fully faded at targetY before a new cycle begins.
 */
using UnityEngine;

public class moveAndFade : MonoBehaviour
{
    public float targetA;
    public float startY = 5;
    public float targetY = 55;
    public float startA = 1f;
    public float timeToDo = 1;
    public float timeBetween = 0.2f;
    public tk2dSprite sprite;

    float timer = 0;
    // Use this for initialization
    void Start()
    {

    }

    public void restart()
    {
        timer = float.MaxValue;
        gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer > timeBetween)
        {
            float color =  (timer - timeBetween) / timeToDo;
            if(color > 1)
            {
                color = 1;
                timer = 0;
            }
            Color col = sprite.color;
            col.a = 1 - color;
            sprite.color = col;
            transform.Translate(0,(startY + ((targetY - startY) * color)) - transform.localPosition.y,0);
        }
    }
}
