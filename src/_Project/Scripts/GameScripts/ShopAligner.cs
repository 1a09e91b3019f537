/*
 * Shifts this object sideways by the width of its great-grandparent camera: above 650 x is scaled
 * by 1.16, otherwise 10 is added.
 */
using UnityEngine;

public class ShopAligner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    align();
	}

	public void align()
	{
		if (transform.parent.parent.parent.GetComponent<tk2dCamera>().ScaledResolution.x > 650)
		{
			Vector3 p = transform.localPosition;
			p.x *= 1.16f;
			transform.localPosition = p;
		}
		else
		{
			Vector3 p = transform.localPosition;
			p.x += 10;
			transform.localPosition = p;
		}
	}
}
