/*
 * Toggles the language between EN and FR (any language other than EN switches to EN), then calls
 * languageSwitch on every tk2dTextMesh under this object, inactive ones included.
 */
using UnityEngine;

public class LanguageSwitch : MonoBehaviour
{
	private tk2dTextMesh[] texts;

	public tk2dFontData[] fonts;

	private void Start()
	{
	}

	public void changeLanguage()
	{
		if (Language.CurrentLanguage() == LanguageCode.EN)
		{
			Language.SwitchLanguage("FR");
		}
		else
		{
			Language.SwitchLanguage("EN");
		}
		Debug.Log("LANGUAGE SET: " + Language.CurrentLanguage());
		this.texts = base.GetComponentsInChildren<tk2dTextMesh>(true);
		tk2dTextMesh[] array = this.texts;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].languageSwitch();
		}
	}

	private void Update()
	{
	}
}
