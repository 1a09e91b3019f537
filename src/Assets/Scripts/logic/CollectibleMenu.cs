/*
 * Builds the collectibles list with one CollectibleItem per color set, cloning the prefab and
 * reusing the prefab itself for the last set. resetSave and prepareDraw pass the call on to every
 * child of the scroller, and prepareDraw then runs scroller.init.
 */
using UnityEngine;
using AssemblyCSharp;

public class CollectibleMenu : MonoBehaviour
{


	public static int[] genProbability = new int[9] { 75, 50, 50, 50, 50, 45, 40, 30, 20 };
	public static int[] stepForFirsGen = new int[9] { 750, 1000, 1250, 1500, 2000,2500,3000,3750,5000 };
	public static int[] genCoun = new int[9] { 3, 3, 3, 2, 2, 2, 2, 1, 1 };

	public CollectibleItem prefab;
	public MenuScroller scroller;
	public bool allowClick { get { return scroller.allowClick; } }		

	void Start()
	{
		// On screens narrower than 650 scaled pixels the list shifts 10 units right.
		if (transform.parent.GetComponent<Camera>().GetComponent<tk2dCamera>().ScaledResolution.x <650)
		{
			scroller.transform.Translate(10, 0, 0);
		}
				
		if (Language.CurrentLanguage() == LanguageCode.FR)
		{
			prefab.collectButton.transform.GetComponent<tk2dSprite>().scale = new Vector3(1.4f, 1f, 1f);
		}

		// The color sets must be initialized before sets.Length is read below.
		ColorManager.initColors();
						
		for (int i = 0; i < ColorManager.sets.Length; i++)
		{
			CollectibleItem item;
			// Using the prefab for the last set means no unused template stays in the list; clones
			// take the prefab's parent and local position.
			if (i == ColorManager.sets.Length - 1)
				item = this.prefab;
			else
			{
				item = GameObject.Instantiate(this.prefab) as CollectibleItem;

				item.transform.parent = this.prefab.transform.parent;

				item.transform.localPosition = this.prefab.transform.localPosition;
			}
			item.colorId = i;
			item.init();
		}		

	}

	public void resetSave()
	{
		Transform t = scroller.transform;
				
		for (int i = 0; i < t.childCount; i++)
		{
			// Each scroller child is expected to carry a CollectibleItem.
			CollectibleItem item = t.GetChild(i).GetComponent<CollectibleItem>();

			item.resetSave();

		}
	}

	public void prepareDraw()
	{
		Transform t = scroller.transform;

		for (int i = 0; i < t.childCount; i++)
		{
			CollectibleItem item = t.GetChild(i).GetComponent<CollectibleItem>();

			item.preparDraw();

		}

		scroller.init();
	}



}
