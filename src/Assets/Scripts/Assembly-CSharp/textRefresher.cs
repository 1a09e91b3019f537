/*
 * Shows queued messages one at a time on a text mesh. Each message stays for seeTimeFree seconds
 * if nothing waits behind it, or seeTimeQueued seconds otherwise, and then the next one replaces
 * it. The label is hidden by moving it 50 units back along z and shown by moving it to z 0. At
 * most 25 messages are queued, and any beyond that are dropped.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using System.Collections.Generic;

public class textRefresher : MonoBehaviour
{
    public float seeTimeFree;
    public float seeTimeQueued;
    /// <summary>
    /// Starts high so the first message shows on the first frame.
    /// </summary>
    private float startDisplay = 99999f;
    private float seeTime;
    private bool displaed;
    tk2dTextMesh txt;
    Queue<string> toDraw = new Queue<string>(25);

    public void addtext(string str)
    {
        if (toDraw.Count < 1)
        {
            seeTime = seeTimeFree;
        }
        else
        {
            seeTime = seeTimeQueued;
        }
        if(toDraw.Count < 25)
        {
            toDraw.Enqueue(str);
        }
        displaed = true;
    }

    public void clear()
    {
        if(displaed)
        {
            displaed = false;
            // The label is moved back only when it is shown, so repeated clears do not push it
            // further away.
            transform.Translate(0,0,50);
        }
        toDraw.Clear();
    }

    void Start()
    {
        if (txt == null)
        {
            txt = transform.GetComponent<tk2dTextMesh>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!displaed)
        {
            return;
        }
        if (startDisplay > seeTime)
        {
            if (toDraw.Count > 0)
            {
                transform.Translate(0,0,-transform.position.z);
                txt.text = toDraw.Dequeue();
                txt.nonRecomputeCommit();

                startDisplay = 0;
                if (toDraw.Count < 1)
                {
                    seeTime = seeTimeFree;
                }
                else
                {
                    seeTime = seeTimeQueued;
                }
            }
            else
            {
                displaed = false;
                transform.Translate(0, 0, 50);
            }
        }
        else
        {
            startDisplay += Time.deltaTime;
        }
    }
}
