/*
 * Starts a screen's entry animations together. Start resets every move, and startMoves restarts
 * moves from index 3 onward, using delaysPreset[i] as the start delay where such an entry exists
 * and is not negative. It then starts each blink and, if one is set, the leaderboard drawing.
 * Moves 0 to 2 are only reset and are never started here.
 */
using UnityEngine;
using AssemblyCSharp;
public class moveStarter : MonoBehaviour
{
    public TransformXMove[] moves;
    public float[] delaysPreset;
    public AplhaBlick[] blicks;
    public FacebookLeaderboards fbldb;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < moves.Length; i++)
        {
            moves[i].reset();
        }
    }

    public void startMoves()
    {
        for (int i = 3; i < moves.Length; i++)
        {
            if (i < delaysPreset.Length && delaysPreset[i] >= 0)
            {
                moves[i].startDelay = delaysPreset[i];
            }
            moves[i].reset();
            moves[i].start();
        }
        for (int i = 0; i < blicks.Length; i++)
        {
            blicks[i].startBlick();
        }
        if (fbldb != null)
        {
            fbldb.startDraw(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
