// Stand-in for 2D Toolkit's button (tk2dButton): there is no screen to touch, so the host clicks it
// with SimulateClick(), which, while the button's object is active and the button enabled, sends
// messageName to targetObject (with messageParam where it is set), as a real click would.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;

	public string messageName = string.Empty;

	public string messageParam;

	public void SimulateClick()
	{
		if (!gameObject.activeInHierarchy || !enabled || targetObject == null || string.IsNullOrEmpty(messageName))
		{
			return;
		}
		if (messageParam != null)
		{
			targetObject.SendMessage(messageName, messageParam);
		}
		else
		{
			targetObject.SendMessage(messageName);
		}
	}
}
