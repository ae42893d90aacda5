// Stand-in for the AdColony rewarded-video ad service: no network. After Configure, a configured
// zone has a video while videos is above 0; showing one pays reward of currency through the callbacks.
using System;

public static class AdColony
{
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static int videos, reward;
	public static string currency = "Coins";
	static string[] zones = new string[0];

	public static void Configure (string version, string appId, params string[] zoneIds) { zones = zoneIds; }

	public static bool IsV4VCAvailable (string zoneId) { return videos > 0 && Array.IndexOf (zones, zoneId) >= 0; }

	// The offer's pop-up is taken as accepted.
	public static void OfferV4VC (bool postPopup, string zoneId) { ShowV4VC (postPopup, zoneId); }

	public static bool ShowV4VC (bool postPopup, string zoneId)
	{
		if (!IsV4VCAvailable (zoneId))
			return false;
		videos--;
		OnV4VCResult (true, currency, reward);
		OnVideoFinished (true);
		return true;
	}
}
