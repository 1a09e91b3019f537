/*
 * Flashes an attached sprite and/or text mesh through the active palette after startBlick is
 * called. Every blickTime seconds Update steps color from 0 to 5. Steps 0-4 use palette colors,
 * step 5 restores baseColor, and the resulting value 6 stops the flashing.
 */
using UnityEngine;
using AssemblyCSharp;

public class Colorer : MonoBehaviour
{
	public float blickTime = 0.12f;
	public Color baseColor = Color.white;

	private tk2dTextMesh txt;
	private tk2dSprite sprite;
	/// <summary>
	/// A value above 5 means idle; startBlick sets it to 0.
	/// </summary>
	private int color = 10;
	private float lastBlick;

	// Use this for initialization
	void Start ()
	{
		color = 10;
		txt = transform.GetComponent<tk2dTextMesh> ();
		sprite = transform.GetComponent<tk2dSprite> ();
	}
	
	public void startBlick(){
		color = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		if(color > 5)
			return;

		lastBlick += Time.deltaTime;
		if(lastBlick < blickTime)
			return;
		if (sprite != null) {
			if (color == 5) {
				sprite.color = baseColor;
			} else {
				// Steps 0-4 map to [0,0], [1,0], [0,1], [1,1], [0,0].
				sprite.color = ColorManager.coloredColor [color % 2, color / 2 % 2];
			}
		}
		if (txt != null) {
			if (color == 5) {
				txt.color = baseColor;
			} else {
				txt.color = ColorManager.coloredColor [color % 2, color / 2 % 2];
			}
			txt.Commit ();
		}
		color++;
		lastBlick = 0;
	}
}
