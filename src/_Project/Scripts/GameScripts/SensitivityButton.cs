using UnityEngine;

public class SensitivityButton : MonoBehaviour {

	public OptionsMenu optionMenu;
	public int num;
	public Transform hover;
	public OptionsMenu.ButtonFunction callback;
	
	/// <summary>
	/// The selected button shows hover and ignores clicks.
	/// </summary>
	public void setActibe(bool active)
	{
		hover.gameObject.SetActive(active);
		GetComponent<tk2dButton>().enabled = !active;

	}

	public void click()
	{
		// callback must be assigned before a click.
		callback(num);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
