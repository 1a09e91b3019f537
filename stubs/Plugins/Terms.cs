// Stand-in for the publisher SDK's terms pages (Terms): there is no terms session here, so every
// text and URL is empty.
public static class Terms
{
	public static void closeTermsSession()
	{
	}

	public static string textForEULAButton()
	{
		return string.Empty;
	}

	public static string textForTOSButton()
	{
		return string.Empty;
	}

	public static string textForPrivacyPolicyButton()
	{
		return string.Empty;
	}

	public static string urlForEULA()
	{
		return string.Empty;
	}

	public static string urlForTOS()
	{
		return string.Empty;
	}

	public static string urlForPrivacyPolicy()
	{
		return string.Empty;
	}
}
