/*
 * Animates a floating text label. initAndPlay or initAndPlay2 places it at a point, sets its text
 * and arms a delay, and Update then steps the animation each frame until the label deactivates its
 * own GameObject. Type 0 grows from nothing to full size while fading in, then shrinks a little
 * and fades out. Type 1 uses the theme's colored text, grows to double size and shrinks back
 * without fading. During the delay the label sits at z 50, and it moves to z 0 when the animation
 * starts.
 */
using UnityEngine;
using AssemblyCSharp;

public class ObjectLabelInfo : MonoBehaviour {
	public float speedUp = 4f;
	public float speedDown = .75f;
	bool start = false;
	float timer = 0;
	int type = 0;
	bool up = false;
	private tk2dTextMesh tMesh;

	void Start () {
		tMesh = transform.GetComponent<tk2dTextMesh>();

	}

	public void initAndPlay2(float x, float y, string txt, float delay, TextAnchor anchor = TextAnchor.LowerLeft)
	{
		transform.Translate (x - transform.position.x, y - transform.position.y, (50 - transform.position.z)); //aby bol pred pixelmi
		timer = delay;
		gameObject.SetActive (true);
		// Also fetched here so the label works if this is called before Start() has run.
		tMesh = transform.GetComponent<tk2dTextMesh>();
		tMesh.text = txt;
		if(ColorManager.aktual == 4)
			tMesh.color = ColorManager.coloredColor[0, 0];
		else tMesh.color = ColorManager.coloredColor[1, 1];
		tMesh.scale = new Vector3(0.1f, 0.1f, 1F);
		tMesh.anchor = anchor;
		tMesh.nonRecomputeCommit();
		up = true;
		start = false;
		type = 1;
	}

	public void initAndPlay(float x, float y, string txt, float delay, TextAnchor anchor = TextAnchor.LowerLeft)
	{
		transform.Translate (x - transform.position.x, y - transform.position.y, (50 - transform.position.z)); //aby bol pred pixelmi
		timer = delay;
		gameObject.SetActive (true);
		tMesh = transform.GetComponent<tk2dTextMesh>();
		tMesh.text = txt;
		tMesh.color = new Color (1,1,1,0);
		tMesh.scale = new Vector3(0.1f, 0.1f, 1F);
		tMesh.anchor = anchor;
		tMesh.nonRecomputeCommit();
		up = true;
		start = false;
		type = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The delay phase counts the timer down; when it ends, the timer restarts from 0 and
		// counts up for the animation phases.
		if (!start) {
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				start = true;
				timer = 0;
				transform.Translate (0, 0, -50); //aby bol pred pixelmi
			}
		} else{
			timer += Time.deltaTime;
			if(type == 0){
				if(up)
				{

					// With speedUp 4 the growth takes 0.25 s; when a reaches 1 the label snaps to
					// full size at half opacity and the timer restarts for the exit.
					float a = timer * speedUp;
					if(a>= 1)
					{
						up = false;
						timer = 0;
						tMesh.scale = new Vector3(1,1,1F);
						tMesh.color = new Color (1,1,1, 0.5f);
					}else{
						tMesh.scale = new Vector3( a, a, 1F);
						tMesh.color = new Color( 1, 1, 1, a*0.8f);
					}
					tMesh.nonRecomputeCommit();
				}
				else
				{
					// With speedDown 0.75 the exit lasts about 1.33 s: the first quarter shrinks
					// the scale from 1 to 0.75, and the rest fades alpha from 0.5 to 0.
					float down = timer * speedDown;
					if(down >= 1)
					{
						gameObject.SetActive(false);
					}
					else
					{
						if(down < 0.25f)
						{
							tMesh.scale = new Vector3(1-down, 1-down, 1F);
						}
						else{
							tMesh.color = new Color( 1, 1, 1, (1-(down - 0.25f)/0.75f)*0.5f);
						}
						tMesh.nonRecomputeCommit();
					}
				}
			}else
			{
				if(up)
				{
					
					float a = timer * speedUp;
					if(a>= 1)
					{
						up = false;
						timer = 0;
						tMesh.scale = new Vector3(2,2,1F);
					}else{
						tMesh.scale = new Vector3( a*2, a*2, 1F);
					}
					tMesh.nonRecomputeCommit();
				}
				else
				{
					float down = timer * speedDown;
					if(down >= 1)
					{
						gameObject.SetActive(false);
					}
					else if(down < 0.25f)
					{
						// Shrinks from 2 to 1 over the first quarter, then holds until down
						// reaches 1 and the object is hidden.
						tMesh.scale = new Vector3(2-down*4, 2-down*4, 1F);
						tMesh.nonRecomputeCommit();
					}
				}
			}
		}
	}
}
