/*
 * Cycles a text mesh through statistics every updateTime seconds by asking
 * StatsManager.displayStats for the next index. The returned value becomes the stored index, so
 * that method decides any wrap-around or skipping.
 */
using UnityEngine;

public class StatsTextUpdater : MonoBehaviour
{
	public StatsManager stats;

	public float updateTime = 2;

	float fromLastUpdate;
	int displayed;

	void Start ()
	{
		fromLastUpdate = 0;
		displayed = stats.displayStats (displayed + 1, transform.GetComponent<tk2dTextMesh> ());
	}

	void Update ()
	{
		fromLastUpdate += Time.deltaTime;
		if (fromLastUpdate >= updateTime) {
			fromLastUpdate = 0;			
			displayed = stats.displayStats (displayed + 1, transform.GetComponent<tk2dTextMesh> ());
		}
	}
}
