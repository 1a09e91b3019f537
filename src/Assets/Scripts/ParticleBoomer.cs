using UnityEngine;

// Confetti behind the "winner is" dialog: while enabled, a burst of particles from GridManager.crashPool
// every little while near the object. toStrike is the time to the next burst.
public class ParticleBoomer : MonoBehaviour
{
	public float toStrike;
	public int particles = 30;

	void Update()
	{
		toStrike -= Time.deltaTime;
		if (toStrike > 0) return;
		// The next burst comes 0.4 to 0.9 seconds later, within 150 across and 100 up or down of
		// the object.
		toStrike = Random.Range(0.4f, 0.9f);
		Vector3 pos = transform.position;
		float x = pos.x + Random.Range(-150, 151);
		float y = pos.y + Random.Range(-100, 101);
		// At least one piece is always left in the pool. A burst is cut short when the pool runs
		// low.
		for (int i = 0; i < particles && GridManager.crashPool.Count > 1; i++)
		{
			CrashScript cs = GridManager.crashPool.Pop();
			cs.startCrash(x, y, pos.z - 0.5f, true, Random.Range(0, 100) / 1000f, false, 1, Random.Range(10, 16));
		}
	}
}
