// Stand-ins for the Prime31 Android plug-ins that the game calls, not the plug-ins themselves: EtceteraAndroid
// (native alert dialogs: an alert prints and stays on top until one of its buttons is pressed) and GoogleIAB
// (Google Play billing: there is no store here, so every purchase answers unpaid). Members marked "stand-in's
// own" are for the start and the tests.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	static readonly List<string[]> aAlerts = new List<string[]>();

	public static void showAlert(string title, string message, string positiveButton)
	{
		Show(title, message, positiveButton);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Show(title, message, positiveButton, negativeButton);
	}

	static void Show(string sTitle, string sMessage, params string[] aButtons)
	{
		aAlerts.Add(aButtons);
		World.Say("alert: " + sTitle + " | " + sMessage + " | [" + string.Join("] [", aButtons) + "]");
	}

	// Stand-in's own: the buttons of the alert on top, or null.
	public static string[] TopAlert { get { return aAlerts.Count == 0 ? null : aAlerts[aAlerts.Count - 1]; } }

	// Stand-in's own: presses a button of the alert on top, which closes it; false when no such button shows.
	public static bool PressButton(string button)
	{
		if (TopAlert == null || Array.IndexOf(TopAlert, button) < 0)
			return false;
		aAlerts.RemoveAt(aAlerts.Count - 1);
		EtceteraAndroidManager.Raise(button);
		return true;
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Raise(string sButton)
	{
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(sButton);
	}
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIAB
{
	public static void enableLogging(bool shouldEnable)
	{
		World.Say("billing: logging " + (shouldEnable ? "on" : "off"));
	}

	public static void init(string publicKey)
	{
		World.Say("billing: service bound");
	}

	public static void queryInventory(string[] skus)
	{
		World.Say("billing: inventory asked for " + string.Join(", ", skus));
	}

	public static void unbindService()
	{
		World.Say("billing: service unbound");
	}

	public static void purchaseProduct(string sku)
	{
		World.Say("billing: purchase of " + sku + " not paid");
		GoogleIABManager.RaiseFailed("not paid: " + sku, 1);
	}

	public static void consumeProduct(string sku)
	{
		World.Say("billing: " + sku + " consumed");
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	// Stand-in's own: a purchase that succeeded; only a test's own call raises it.
	public static void RaisePurchaseSucceeded(string sku)
	{
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(new GooglePurchase { productId = sku });
	}

	internal static void RaiseFailed(string sError, int iResponse)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(sError, iResponse);
	}
}
