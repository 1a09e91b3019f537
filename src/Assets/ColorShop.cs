/*
 * Builds and drives the shop grid of color-set buttons inside a MenuScroller. update clones the
 * single template child once per set the first time it runs, then repaints every button, restores
 * a stored scroll position from backY and hides buttons outside the visible band. hideOffScreen
 * also runs as the scroller's move callback, so visibility follows scrolling.
 */
using UnityEngine;
using AssemblyCSharp;

public class ColorShop : MonoBehaviour
{
	
	public StatsManager stats;
	public MenuScroller scroller;
	
	public bool allowClick {
		get { return scroller.allowClick; }
	}
	
	/// <summary>
	/// float.MinValue means no stored scroll position; update applies any other value once and then
	/// clears it.
	/// </summary>
	public float backY = float.MinValue;
	
	public void putBack(){
		Transform parent = scroller.transform;
		for(int i = 0; i < parent.childCount; i++){
			parent.GetChild(i).GetComponent<ColorButton>().putBack();
		}
	}

	// Use this for initialization
	void Start ()
	{
		if(transform.parent.GetComponent<tk2dCamera>().ScaledResolution.x < 650f){
			scroller.transform.Translate(10f, 0f, 0f);
		}
	}
	
	public void showTarget(int id){
		// Integer division maps a set to its row: id 0 gives 0, ids 1-2 give 310 and ids 3-4 give
		// 620. The result is clamped to the scroller's limit.
		float target = (id+1)/2 * 310f;
		if(target > scroller.maxTranslateY){
			target = scroller.maxTranslateY;
		}
		
		scroller.transform.Translate(0f, target - scroller.transform.localPosition.y, 0f);
		
		hideOffScreen();
	}
	
	public void update ()
	{
		float posX = 150f;
		if(transform.parent.GetComponent<tk2dCamera>().ScaledResolution.x > 650f){
			posX = 174f;
		}
		
		Transform parent = scroller.transform;
		// The grid is built only while the template is the sole child, so later calls just
		// repaint.
		if(parent.childCount < 2){
			Transform sample = parent.GetChild(0);
			sample.Translate(-posX-sample.localPosition.x, -280-sample.localPosition.y, -sample.localPosition.z);
			for(int i = 1; i <= ColorManager.sets.Length; i++){
				Transform target = Instantiate(sample);
				target.parent = parent;
				// Button i sits at x = +posX when i is odd and -posX when even, and at y = -280 -
				// (i/2)*310. The template fills slot 0 and is initialized with -1 and a cost of 0.
				target.Translate(-posX+(i%2)*posX*2f-target.localPosition.x, -280-i/2*310f-target.localPosition.y, -target.localPosition.z);
				target.GetComponent<ColorButton>().init(i-1, ColorManager.sets[i-1].cost);
			}
			sample.GetComponent<ColorButton>().init(-1,0);
			scroller.moveCallback = hideOffScreen;
			scroller.init();
		}
		
		repaint();
		scroller.resetPos();
		
		if(backY > float.MinValue){
			scroller.transform.Translate(0f, backY - scroller.transform.localPosition.y, 0f);
		}
		
		hideOffScreen();
		
		backY = float.MinValue;
	}
	
	public void repaint(){
		Transform parent = scroller.transform;
		for(int i = 0; i < parent.childCount; i++){
			parent.GetChild(i).GetComponent<ColorButton>().update();
		}
	}
	
	public void hideOffScreen(){
		
		Transform parent = scroller.transform;
		for(int i = 0; i < parent.GetChildCount(); i++){
			Transform target = parent.GetChild(i);
			// Children more than the screen height plus 150 below the top, or more than 25 above
			// it, after the scroll offset, are disabled with their scale reset to one.
			if(target.localPosition.y < -(scroller.cam.ScaledResolution.y + 150f) - parent.localPosition.y || target.localPosition.y > 25f - parent.localPosition.y){
				target.localScale = Vector3.one;
				target.gameObject.SetActive(false);
			}else{
				target.gameObject.SetActive(true);
			}
		}
	}
}
