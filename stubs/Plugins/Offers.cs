// Stand-in for the publisher SDK's cross-promotion (Offers): there is no offers service here, so
// nothing is ever shown and no notification is sent.
using System;

public static class Offers
{
	public enum OffersAndroidStoreType
	{
		GOOGLE_MARKET
	}

	public enum OffersCallbackIdentifier
	{
		OFFERS_PAUSE_DRAWING_NOTIFICATION,
		OFFERS_RESUME_DRAWING_NOTIFICATION,
		OFFERS_RELEASED_NOTIFICATION,
		OFFERS_CLOSED_NOTIFICATION
	}

	public enum OffersCornerToDisplayFrom
	{
		BOTTOM_LEFT
	}

	[Flags]
	public enum OffersInterfaceOrientationMask
	{
		PORTRAIT = 1,
		LANDSCAPE_LEFT = 2
	}

	public enum OffersUIUpdateMethod
	{
		USE_INTERNAL_UNITY_LOOP
	}

	public static void initialiseOffersSession(string appId, OffersInterfaceOrientationMask orientations, OffersAndroidStoreType storeType)
	{
	}

	public static void setOffersUpdateMethod(OffersUIUpdateMethod method)
	{
	}

	public static void registerForOffersNotification(OffersCallbackIdentifier notification, string objectName, string methodName)
	{
	}

	public static void activateOffersUI(OffersCornerToDisplayFrom corner)
	{
	}

	public static void deactivateOffersUI()
	{
	}

	public static void closeOffersSession()
	{
	}
}
