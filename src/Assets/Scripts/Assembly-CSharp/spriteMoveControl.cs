/*
 * Flies a sprite in a straight line at constant speed toward a target transform, or toward the
 * player's first box while following it. It calls a one-shot callback once the sprite has passed
 * the target on both axes. init must run first because it caches the transform that startMove and
 * Update use. clearCoin has the Callback shape, so it can be passed to startMove to return the
 * sprite to GridData.coinPool when it arrives.
 */
using UnityEngine;
using AssemblyCSharp;

public class spriteMoveControl : MonoBehaviour
{
    public delegate void Callback(spriteMoveControl t);
    Callback cb;
    public Transform targetObject;
    public float speed;
    public bool started = false;
    Vector2 dir;
    public bool toPlayer;
    public PlayerClass player;
    Transform realTarget;
    public Transform cachedTransform;
    /// <summary>
    /// float.MaxValue marks "no delay" for startMove, and while the sprite is not started, Update
    /// counts this value down.
    /// </summary>
    public float startTime = float.MaxValue;

    // Use this for initialization
    void Start()
    {
        startTime = float.MaxValue;
    }

    public void init(Transform target)
    {
        targetObject = target;
        cachedTransform = transform;
    }

    public void startMove(Callback callback, float startDelay = float.MaxValue, PlayerClass play = null)
    {
        if (targetObject == null)
        {
            return;
        }
        if (play != null)
        {
            toPlayer = true;
            player = play;
            // playerBox[0, 0] gives both the first direction and the arrival target, and Update
            // re-aims at it every frame.
            dir = player.playerBox[0, 0].position - cachedTransform.position;
            realTarget = player.playerBox[0, 0];
        }
        else
        {
            toPlayer = false;
            dir = new Vector2(targetObject.position.x - cachedTransform.position.x, targetObject.position.y - cachedTransform.position.y );
            realTarget = targetObject;
        }
        dir.Normalize();
        // The default startDelay of float.MaxValue starts movement at once. Any other value waits
        // that long, so 0.5 starts the sprite once more than half a second has passed.
        startTime = startDelay;
        if (startDelay == float.MaxValue)
        {
            started = true;
        }
        else
        {
            started = false;
        }
        cb = callback;
    }

    public void clearCoin(spriteMoveControl t)
    {
        t.gameObject.SetActive(false);
        // Resets this component's delay, not t's, and the two are the same object when this method
        // serves as the callback of its own move.
        startTime = float.MaxValue;
        GridData.coinPool.Push(t);
    }

    // Update is called once per frame
    void Update()
    {
        if(started)
        {
            if(toPlayer)
            {
                dir = player.playerBox[0, 0].position - cachedTransform.position;
                dir.Normalize();
            }
            cachedTransform.Translate((dir.x * speed) * Time.deltaTime, (dir.y * speed) * Time.deltaTime, 0);
            // Arrival depends on the quadrant of dir, since the sprite must have passed the target
            // in its direction of travel on both axes. For dir (-0.6, -0.8), x and y must both be
            // below the target's. A zero component counts as non-negative and uses >=, so a zero
            // dir, as when starting on the target, arrives at once.
            if (dir.x < 0)
            {
                if (dir.y < 0)
                {
                    if (cachedTransform.position.x < realTarget.position.x)
                    {
                        if (cachedTransform.position.y < realTarget.position.y)
                        {
                            if (cb != null)
                            {
                                cb(this);
                                
                            }
                            cb = null;
                            started = false;
                        }
                    }
                }
                else if (cachedTransform.position.x < realTarget.position.x)
                {
                    if (cachedTransform.position.y >= realTarget.position.y)
                    {
                        if (cb != null)
                        {
                            cb(this);
                            
                        }
                        cb = null;
                        started = false;
                    }
                } 
            }
            else if (dir.y < 0)
            { 
                if (cachedTransform.position.x >= realTarget.position.x)
                {
                    if (cachedTransform.position.y < realTarget.position.y)
                    {
                        if (cb != null)
                        {
                            cb(this);
                            
                        }
                        cb = null;
                        started = false;
                    }
                }
            }
            else if (cachedTransform.position.x >= realTarget.position.x)
            {
                if (cachedTransform.position.y >= realTarget.position.y)
                {
                    if (cb != null)
                    {
                        cb(this);
                       
                    }
                    cb = null;
                    started = false;
                }
            }
        }
        else
        {
            startTime -= Time.deltaTime;
            if(startTime < 0)
            {
                started = true;
            }
        }
    }
}
