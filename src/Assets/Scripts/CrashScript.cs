/*
 * Drives one pooled sprite through one of three motions: a crash fragment that waits, then flies
 * off in a random direction while spinning; a boost or coin that flies straight to a target point;
 * and a short hold after arrival. The static init sets the screen bounds and the 36-entry
 * direction tables, and must run before startCrash, which reads them. setAnim must run before any
 * start method, because they all use the cached transform, sprite and crash animation. Each start
 * method primes shared fields (posX/posY, speed, startCrashTime, waitToStop) that Update then
 * consumes each frame. Both ways out, leaving the bounds and stopTargeting, deactivate the object
 * and push it onto GridManager.crashPool.
 */
using UnityEngine;

using AssemblyCSharp;

public class CrashScript : MonoBehaviour
{
    /// <summary>
    /// Half the size of dx/dy; neighbouring directions differ by PI/maxStep, which is 10 degrees.
    /// </summary>
    public const int maxStep = 18;
    /// <summary>
    /// moving selects the crash branch of Update and targeting the fly-to-target branch; with
    /// neither set, Update runs the waitToStop countdown.
    /// </summary>
    public bool moving = false;
    public bool targeting = false;
    float posX;
    float posY;
    float speed;
    float rotate;
    bool animPlayed;
    /// <summary>
    /// A moving sprite is recycled once x leaves (-20, X_RES) or y leaves (Y_RESD, Y_RESH); these
    /// defaults apply until init runs.
    /// </summary>
    public static float X_RES = 700, Y_RESH = 436, Y_RESD = -700;
    public static void init(float xSize, float ySize, float yPos)
    {
        // Adds a 20-unit margin around the play area, e.g. xSize 680, ySize 400, yPos 36 gives
        // X_RES 700, Y_RESH 456, Y_RESD 16.
        X_RES = xSize + 20;
        Y_RESH = ySize + yPos + 20;
        Y_RESD = yPos - 20;
        dx = new float[36];
        dy = new float[36];
        for (int i = 0; i < maxStep; i++)
        {
            // Entry i is the unit vector at i*10 degrees, measured from +y toward +x, and entry
            // i+18 is its opposite, so i=0 gives (0,1) and i=18 gives (0,-1).
            dx[i] = Mathf.Sin(i * Mathf.PI / maxStep);
            dx[i + maxStep] = -dx[i];
            dy[i] = Mathf.Cos(i * Mathf.PI / maxStep);
            dy[i + maxStep] = -dy[i];
        }
    }

	public static float[] dx;
	public static float[] dy;

    /// <summary>
    /// In crash mode it counts down from 0.3 to trigger the animation and recolor; in the target
    /// modes it is the wait before flight starts.
    /// </summary>
    float startCrashTime;
    tk2dSprite sprite;
    Transform trans;
    Transform crashAnimation;
    tk2dAnimatedSprite crashAnim;
    /// <summary>
    /// Seconds to hold after reaching the target before recycling; stays MaxValue until a start
    /// method sets it.
    /// </summary>
    float waitToStop = float.MaxValue;
    float delay;

    /// <summary>
    /// Caches components and parents the crash animation to this sprite at its position, so the
    /// burst follows it.
    /// </summary>
    public void setAnim(Transform t)
    {
        trans = transform;
        crashAnimation = t;
        crashAnimation.parent = trans;
        crashAnimation.position = trans.position;
        crashAnim = crashAnimation.GetComponent<tk2dAnimatedSprite>();

        sprite = GetComponent<tk2dSprite>();
    }

    /// <summary>
    /// Launches a crash fragment from (x, y, z); wait below zero gives a player fragment a random
    /// delay, anim=false skips the burst, and col picks the color as the branches below show.
    /// </summary>
    public void startCrash(float x, float y, float z, bool player = false, float wait = -1, bool anim = true, float scale = 1, int col = -1)
    {
        waitToStop = 0f;
        gameObject.SetActive(true);
        startCrashTime = 0.3f;

        // Only full-size fragments get the one-time recolor in Update.
        allowColor = scale == 1f;
        if (player)
        {

            if (scale == 1f || col == 2)
            {
                // For col 10 and above, there is a one-in-two chance of white; otherwise the color
                // follows col, and every col of 15 or more falls through to colors[3].
                if (col >= 10)
                {
                    allowColor = false;
                    if (Random.Range(0, 2) == 0)
                        sprite.color = Color.white;
                    else if (col == 10)
                        sprite.color = ColorManager.okColor;
                    else if (col == 11)
                        sprite.color = ColorManager.fbColor;
                    else if (col == 12)
                        sprite.color = FacebookLeaderboards.colors[0];
                    else if (col == 13)
                        sprite.color = FacebookLeaderboards.colors[2];
                    else if (col == 14)
                        sprite.color = FacebookLeaderboards.colors[1];
                    else
                        sprite.color = FacebookLeaderboards.colors[3];
                }
                else
                    sprite.color = Color.white;
            }
            else if (col == 1)
                sprite.color = ColorManager.gemColors[Random.Range(0, ColorManager.gemColors.Length)];
            else
                sprite.color = ColorManager.coinColors[Random.Range(0, ColorManager.coinColors.Length)];
        }

        else
        {
            // col packs a row and a column, e.g. col 3 gives coloredColor[1, 1].
            if (col == -1)
                sprite.color = ColorManager.black;
            else if (Random.value < 0.25f)
                sprite.color = Color.white;
            else
                sprite.color = ColorManager.coloredColor[col / 2, col % 2];
        }
        // Translate defaults to the object's own axes, so the rotation is cleared first and the
        // position delta lands on the requested point.
        trans.rotation = Quaternion.identity;
        trans.Translate(x - trans.position.x, y - trans.position.y, z - trans.position.z);
        if (player)
        {
            // Integer Random.Range excludes its maximum, so speed is 350..399 and the random delay
            // is 0.10..0.59 s.
            speed = Random.Range(350, 400);
            if (wait < 0)
                delay = Random.Range(10, 60) / 100f;
            else
                delay = wait;
        }
        else
        {
            speed = Random.Range(450, 500);
            // Any wait of zero or below means no delay.
            delay = wait;
        }
        if (!player && scale < 1f)
        {
            // Picks index 0, 1 or 35, that is 0, 10 or 350 degrees, so small non-player fragments
            // head roughly straight up.
            int num = Random.Range(0, 3);
            if (num > 1) num += 33;
            posX = dx[num];
            posY = dy[num];
        }
        else
        {
            int num = Random.Range(0, 36);
            posX = dx[num];
            posY = dy[num];
        }
        // Spin rate of -30.0 to 29.9 degrees per second.
        rotate = Random.Range(-300, 300) / 10f;
        moving = true;
        // With anim false the burst counts as already played and never starts.
        animPlayed = !anim;
        crashAnimation.gameObject.SetActive(false);

        targeting = false;
        // The sprite is pushed 50 along z while it waits; Update moves it back when the delay runs
        // out.
        if (delay > 0)
            trans.Translate(0, 0, 50);

        trans.localScale = Vector3.one * scale;
    }

    /// <summary>
    /// Flies from (fromX, fromY) straight to (x, y) and recycles on arrival, since waitToStop is 0.
    /// </summary>
    public void startBoost(float x, float y, float z, float fromX, float fromY, Color color, float scale = 1, float startDelay = 0.8f, float speedMult = 1)
    {
        waitToStop = 0f;
        gameObject.SetActive(true);
        startCrashTime = 0;
        trans.rotation = Quaternion.identity;
        Vector2 dir = new Vector2(x - fromX, y - fromY);
        float d = dir.magnitude;
        posX = dir.x / d;
        posY = dir.y / d;
        trans.Translate(fromX - trans.position.x, fromY - trans.position.y, z - trans.position.z);
        // At full scale the trip takes 1.0..1.9 s divided by speedMult, e.g. d 300 and divisor 1.5
        // give speed 200; other scales arrive in about a third of a second.
        if (scale == 1)
            speed = (d / (Random.Range(10, 20) / 10f)) * speedMult;
        else speed = d * 3f;
        sprite.color = color;
        moving = false;
        targeting = true;
        targetX = x;
        targetY = y;

        // In targeting mode startCrashTime is the wait before the flight begins.
        if (scale == 1)
            startCrashTime = startDelay;
        else startCrashTime = 0;
        crashAnimation.gameObject.SetActive(false);

        trans.localScale = Vector3.one * scale;
    }

    /// <summary>
    /// Returns the sprite to its pooled state; spriteId 0 undoes the coin sprite set by
    /// startMoveCoin. Callers must not use this instance afterwards.
    /// </summary>
    public void stopTargeting()
    {
        trans.parent = null;
        targeting = false;
        trans.rotation = Quaternion.identity;
        sprite.spriteId = 0;
        trans.localScale = Vector3.one;
        gameObject.SetActive(false);
        GridManager.crashPool.Push(this);
    }

    /// <summary>
    /// Moves a coin sprite from (sx, sy) to (tx, ty) in inTime seconds after startWait, then holds
    /// it for waitToStop before recycling.
    /// </summary>
    public void startMoveCoin(float sx, float sy, float z, float tx, float ty, float inTime, float startWait)
    {
        gameObject.SetActive(true);
        targeting = true;
        moving = false;
        trans.Translate(sx - trans.position.x, sy - trans.position.y, z - trans.position.z);
        targetX = tx;
        targetY = ty;
        Vector2 dir = new Vector2(tx - sx, ty - sy);
        float d = dir.magnitude;
        posX = dir.x / d;
        posY = dir.y / d;
        // Speed is distance over time, e.g. d 200 and inTime 0.5 give 400 units per second.
        speed = d / inTime;
        sprite.spriteId = 35;
        sprite.color = Color.white;
        startCrashTime = startWait;
        crashAnimation.gameObject.SetActive(false);

        waitToStop = 0.6f;
    }

    /// <summary>
    /// Used as the animation-complete callback; its sprite parameter hides the field of the same
    /// name and refers to the finished animation.
    /// </summary>
    public void deactivateAnim(tk2dAnimatedSprite sprite, int clipId)
    {
        sprite.gameObject.SetActive(false);
    }

    bool allowColor;
    void Update()
    {
        if (moving)
        {
            // The frame on which the delay expires only restores z and does not move.
            if (delay > 0)
            {
                delay -= Time.deltaTime;
                if (delay <= 0)
                    trans.Translate(0, 0, -50);
                return;
            }
            // Translate uses the object's own axes, so while the sprite spins its heading turns
            // with it and the path bends.
            trans.Rotate(0, 0, rotate * Time.deltaTime);
            startCrashTime -= Time.deltaTime;
            // Starting from 0.3, the burst plays after about 0.2 s of flight, only once.
            if (startCrashTime < 0.1f && !animPlayed)
            {
                animPlayed = true;
                crashAnim.animationCompleteDelegate = deactivateAnim;
                crashAnim.Play();
                crashAnim.gameObject.SetActive(true);

            }
            if (startCrashTime < 0 && allowColor)
            {
                // Setting MaxValue keeps this recolor from running again.
                startCrashTime = float.MaxValue;

                sprite.color = ColorManager.coloredColor[Random.Range(0, 2), Random.Range(0, 2)];
            }
            trans.Translate(posX * speed * Time.deltaTime, posY * speed * Time.deltaTime, 0);
            if (trans.position.x > X_RES || trans.position.x < -20 || trans.position.y > Y_RESH || trans.position.y < Y_RESD)
            {
                moving = false;
                trans.rotation = Quaternion.identity;
                trans.localScale = Vector3.one;
                gameObject.SetActive(false);
                GridManager.crashPool.Push(this);
            }
        }
        else if (targeting)
        {
            startCrashTime -= Time.deltaTime;
            if (startCrashTime > 0) return;
            trans.Translate(posX * speed * Time.deltaTime, posY * speed * Time.deltaTime, 0);
            // Arrival is judged per quadrant of the heading: each axis must have reached or passed
            // its target within 0.1, and overshoot is not corrected. A zero posX or posY counts as
            // positive. On arrival, a waitToStop under 0.01 recycles at once (boost); otherwise
            // the sprite holds (coin).
            if (posX < 0)
            {
                if (posY < 0)
                {
                    if ((trans.position.x - 0.1f) <= targetX && (trans.position.y - 0.1f) <= targetY)
                        if (waitToStop < 0.01)
                            stopTargeting();
                        else
                        {
                            // Clearing targeting drops Update into the hold countdown, and the
                            // sprite is moved 50 along z for the hold.
                            targeting = false;
                            trans.Translate(0, 0, 50);
                        }
                }
                else
                {
                    if ((trans.position.x - 0.1f) <= targetX && (trans.position.y + 0.1f) >= targetY)
                        if (waitToStop < 0.01)
                            stopTargeting();
                        else
                        {
                            targeting = false;
                            trans.Translate(0, 0, 50);
                        }
                }
            }
            else
            {
                if (posY < 0)
                {
                    if ((trans.position.x + 0.1f) >= targetX && (trans.position.y - 0.1f) <= targetY)
                        if (waitToStop < 0.01)
                            stopTargeting();
                        else
                        {
                            targeting = false;
                            trans.Translate(0, 0, 50);
                        }
                }
                else
                {
                    if ((trans.position.x + 0.1f) >= targetX && (trans.position.y + 0.1f) >= targetY)
                        if (waitToStop < 0.01)
                            stopTargeting();
                        else
                        {
                            targeting = false;
                            trans.Translate(0, 0, 50);
                        }
                }
            }
        }
        else
        {
            // The hold branch: counts waitToStop down, then recycles.
            waitToStop -= Time.deltaTime;
            if (waitToStop < 0)
                stopTargeting();
        }
    }

    /// <summary>
    /// Target point for the targeting branch, set by startBoost and startMoveCoin.
    /// </summary>
    float targetX;
    float targetY;
}
