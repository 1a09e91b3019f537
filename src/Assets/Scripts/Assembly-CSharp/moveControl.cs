/*
 * Slides a screen panel by animating the offset of its tk2dCameraAnchor toward a target at a fixed
 * speed, with each axis moving on its own. settarget picks a direction per axis, and Update
 * advances both axes, clamps each at the target and calls the one-shot callback only after both
 * have stopped. setPosition snaps the panel at once and halts movement. setActive(false) asks the
 * panel's components to put back pooled parts and returns the top menu bar to MenuManager.topMenus
 * before hiding the panel.
 */
using UnityEngine;

public class moveControl : MonoBehaviour
{
    public delegate void Callback(float speed, bool off);

    public Callback cb;
    private float TargetX;
    private float TargetY;
    public float directionX;
    public float directionY;
    private float perSecond;
    private tk2dCameraAnchor anchor;
    public tk2dCamera cam;

    // Use this for initialization
    void Start()
    {
        anchor = GetComponent<tk2dCameraAnchor>();

        // On short screens, with a scaled height under 1000, low children of the first child are
        // nudged up by 20. In an unrotated hierarchy the second test reads the position after the
        // first shift, so a child at -650 moves twice and one at -610 moves once.
        if(cam != null && cam.ScaledResolution.y < 1000)
        {
            Transform menus = transform.GetChild(0);
            Transform child;
            for (int i = 0; i < menus.childCount; i++)
            {
                child = menus.GetChild(i);
                if (child.localPosition.y < -300)
                {
                    child.Translate(0, 20, 0);
                }
                if(child.localPosition.y < -600)
                {
                    child.Translate(0, 20, 0);
                }
            }
        }
    }

    public void setActive(bool active)
    {
        if (anchor == null)
        {
            anchor = GetComponent<tk2dCameraAnchor>();
        }
        if (active == false)
        {
            // putBack runs on every component of this object that defines it, for example a menu
            // returning its pooled labels, before the object is disabled.
            anchor.SendMessage("putBack", SendMessageOptions.DontRequireReceiver);
            Transform tran = transform.FindChild("zTopMenuHolder");
            if (tran != null)
            {
                Transform tranch = tran.FindChild("Right/Coin");
                tranch.GetComponent<tk2dSprite>().spriteId = 35;
                tranch.GetComponent<tk2dButton>().enabled = true;
                tranch = tran.FindChild("Title");
                tranch.GetComponent<tk2dTextMesh>().scale = Vector3.one;

                tran.gameObject.SetActive(false);
                tran.parent = null;
                MenuManager.topMenus.Push(tran);
            }
        }
        anchor.gameObject.SetActive(active);
    }

    public void setPosition(float x, float y, bool resetCallback = true)
    {
        // Zeroing perSecond stops Update from moving the panel. Passing false for resetCallback
        // keeps a pending callback for a later settarget.
        perSecond = 0;
        anchor.offset.x = (x);
        anchor.offset.y = (y);
        directionX = 0;
        directionY = 0;
        if (resetCallback)
        {
            cb = null;
        }
    }

    public void settarget(float x, float y, float speed)
    {
        TargetX = x;
        TargetY = y;
        // An axis already within 0.1 of the target gets direction 0 and counts as arrived. If both
        // axes do, nothing moves and Update never calls cb.
        if (x - anchor.offset.x > -0.1f && x - anchor.offset.x < 0.1f)
        {
            directionX = 0;
        }
        else
        {
            directionX = Mathf.Sign(x - anchor.offset.x);
        }
        if (y - anchor.offset.y > -0.1f && y - anchor.offset.y < 0.1f)
        {
            directionY = 0;
        }
        else
        {
            directionY = Mathf.Sign(y - anchor.offset.y);
        }
        perSecond = speed;
    }

    /// <summary>
    /// Matches the Callback signature so it can be assigned to cb, which hides the panel when a
    /// slide finishes.
    /// </summary>
    public void setinactive(float speed, bool off)
    {
        setActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (perSecond > 0)
        {
            float distance = Time.deltaTime * perSecond;
            if (directionX > 0.1f)
            {
                anchor.offset.x += directionX * distance;
                // Overshoot is clamped to the target. The callback and the stop wait until the
                // other axis has also finished, which is why each of the four branches checks the
                // other direction.
                if (anchor.offset.x > TargetX)
                {
                    anchor.offset.x = TargetX;
                    directionX = 0;
                    if (cb != null && Mathf.Abs(directionY) <= 0.1f)
                    {
                        cb(perSecond, true);
                        cb = null;
                    }
                    if (Mathf.Abs(directionY) <= 0.1f) perSecond = 0;
                }
            }
            if (directionX < -0.1f)
            {
                anchor.offset.x += directionX * distance;
                if (anchor.offset.x < TargetX)
                {
                    anchor.offset.x = TargetX;
                    directionX = 0;
                    if (cb != null && Mathf.Abs(directionY) <= 0.1f)
                    {
                        cb(perSecond, true);
                        cb = null;
                    }
                    if (Mathf.Abs(directionY) <= 0.1f) perSecond = 0;
                }
            }
            if (directionY > 0.1f)
            {
                anchor.offset.y += directionY * distance;
                if (anchor.offset.y > TargetY)
                {
                    anchor.offset.y = TargetY;
                    directionY = 0;
                    if (cb != null && Mathf.Abs(directionX) <= 0.1f)
                    {
                        cb(perSecond, true);
                        cb = null;
                    }
                    if (Mathf.Abs(directionX) <= 0.1f) perSecond = 0;
                }
            }
            if (directionY < -0.1f)
            {
                anchor.offset.y += directionY * distance;
                if (anchor.offset.y < TargetY)
                {
                    anchor.offset.y = TargetY;
                    directionY = 0;
                    if (cb != null && Mathf.Abs(directionX) <= 0.1f)
                    {
                        cb(perSecond, true);
                        cb = null;
                    }
                    if (Mathf.Abs(directionX) <= 0.1f) perSecond = 0;
                }
            }
        }
    }
}
