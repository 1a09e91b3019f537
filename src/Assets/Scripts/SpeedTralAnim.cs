/*
 * Moves a trail sprite upward at speedUp per second while stretching its Y scale from minScale to
 * maxScale over liveTime, then hides it and pushes it back onto GridManager.speedTrailPool.
 */
using UnityEngine;

public class SpeedTralAnim : MonoBehaviour
{

	// Grows while moving upwards

	public float speedUp,minScale,maxScale;

	void Start ()
	{// because it can be instantiated as active when starting the game
        gameObject.SetActive(false);
	}


	public float liveTime;
	public bool live;
	public float lived;
	public void startLive (float x, float y)
	{
        gameObject.SetActive(true);
		// Translating by the difference places it at (x, y, -5).
		transform.Translate(x - transform.position.x, y-transform.position.y,-5-transform.position.z);
		transform.localScale = new Vector3(1,minScale,1);
		lived = 0;
		live = true;
	}

	void Update ()
	{
		if (live)
		{
			if (lived > liveTime)
			{
                transform.Translate(0, 0, 60);
                live = false;
                gameObject.SetActive(false);
				GridManager.speedTrailPool.Push (this);
			}
			else
			{
				transform.Translate(0,speedUp * Time.deltaTime,0);
				lived += Time.deltaTime;
				// Example: liveTime 1, lived 0.5, minScale 1 and maxScale 3 give a Y scale of 2.
				transform.localScale = new Vector3(1,lived/liveTime * (maxScale - minScale) + minScale,1);
			}
		}
	}
}
