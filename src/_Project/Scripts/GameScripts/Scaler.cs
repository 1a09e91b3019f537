using UnityEngine;

/// <summary>
/// Plays one pulse: scales to one end, returns to the other, then calls cb with the world x and y
/// position.
/// </summary>
public class Scaler : MonoBehaviour {
	public delegate void Callback(float px, float py);
	public Callback cb;
	float startTime;
	float currTime;
	public float max = 1.25f;
	public float min = 1f;
	public float timeUp = 0.3f;
	public float timeDown = 0.3f;
	public int startDir = 1;
	int dir = 0;
	// Use this for initialization
	void Start () {
		// Computed only here, so later changes to max or min do not affect the interpolation.
		diff = max - min;
	}

	public void startScale()
	{
		// While a move is running, startTime is kept so progress is not reset.
		if (dir == 0) // only if non already
			startTime = Time.time;
		if (startDir > 0)
		{
			// if we are just moving back - just back time a little 
			if (dir == -startDir)
				startTime = Time.time - timeUp * (Time.time - startTime)/currTime;

			currTime = timeUp;
		}
		else
		{
			// if we are just moving back - just back time a little
			if (dir == -startDir)
				startTime = Time.time - timeDown * (Time.time - startTime)/currTime;
			currTime = timeDown;
		}
		dir = startDir;
	}

	float diff;
	// Update is called once per frame
	void Update () {
		if (dir == 0)
			return;

		// Fraction of the current leg from 0 to 1. currTime must be non-zero.
		float part = (Time.time - startTime)/currTime;
		if (part >= 1f)
		{
			// last move
			if (dir > 0)
				transform.localScale = new Vector3(max, max, 1);
			else
				transform.localScale = new Vector3(min, min, 1);
			
			// check if end move
			if (dir == startDir)
			{
				// The first leg is finished. Reverse and time the return with the other duration.
				dir = -dir;
				if (startDir < 0)
					currTime = timeUp;
				else
					currTime = timeDown;
				
				startTime = Time.time;
			}
			else
			{
				// Both legs are done. Go idle and report the position.
				dir = 0;
				if (cb != null)
					cb(transform.position.x, transform.position.y);
			}
		}
		else
		{
			if (dir > 0)
				transform.localScale = new Vector3(min + diff * part, min + diff * part, 1);
			else
				transform.localScale = new Vector3(max - diff * part, max - diff * part, 1);
		}
	}
}
