using UnityEngine;

// The game's side of its ad service (Burstly, with Supersonic's video offers): the offer box on the end
// screen (tr) and the server's permission to show ads. No ad network runs in this build, so no ad is
// ever loaded: the box is only ever hidden, and nothing is shown.
public class burstlyManager : MonoBehaviour
{
	public Transform tr;
	public bool showAddsAllowdFromServer = true;	// the server may forbid ads; it can't be reached here

	public void cahe()
	{
		// asks the ad network to load a video offer ahead: there is none here, so nothing is loaded
		if (!showAddsAllowdFromServer)
		{
			onlyHide();
		}
	}

	public void showEndLEvel(float speed, bool off)
	{
		// the end screen has moved in: the offer box would show a loaded ad; none is ever loaded
		onlyHide();
	}

	public void hideForceSupersonicButton()
	{
		onlyHide();
	}

	public void onlyHide()
	{
		tr.gameObject.SetActive(false);
	}
}
