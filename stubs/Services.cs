// Plain stand-ins for outside services that are not rebuilt here: the SelteMex ads service, the TorlaRa billing
// store and the Google Play leaderboard. Each call writes a log line; nothing reaches a network.
using System.Collections.Generic;
using UnityEngine;

namespace SelteMex
{
	/// <summary>Ads service stand-in: logs each call; ads count as removed once removeAllAds was called.</summary>
	public class TenlogixAds
	{
		internal static bool adsRemoved;

		static void Say(string line) { Debug.Log("[ads] " + line); }

		public static void logScreen(string screen) { Say("logScreen " + screen); }
		public static void destroyBanners() { Say("destroyBanners"); }
		public static void getInterestitial(string placement) { Say("interstitial " + placement); }
		public static void getExitAd(string placement) { Say("exit ad " + placement); }
		public static void sendAppInvite(string subject, string message) { Say("app invite " + subject + " | " + message); }
		public static bool areAllAdsRemoved() { return adsRemoved; }
		public static void removeAllAds() { adsRemoved = true; Say("all ads removed"); }
		public static void onApplicationQuit() { Say("application quit"); }
		public static void onApplicationPause(bool paused) { Say("application pause " + paused); }
		public static void onApplicationResume() { Say("application resume"); }
	}

	/// <summary>The same ads service under its other name.</summary>
	public class MelrovikAds : TenlogixAds { }
}

namespace TorlaRa
{
	/// <summary>Billing stand-in: the store answers unpaid unless a test marked the SKU paid.</summary>
	public class AndroidInAppPurchases : MonoBehaviour
	{
		public string[] SKUs = new string[0];

		public static void PurchaseItem(string sku, IinAppPurchaseEvents listener)
		{
			if (!IAB_Events.Store.paid.Remove(sku))
			{
				Debug.Log("[store] " + sku + ": not paid");
				return;
			}
			Debug.Log("[store] " + sku + ": paid");
			listener.PurchaseSuccessful(sku);
		}
	}
}

namespace TorlaRa.IAB_Events
{
	/// <summary>The billing stand-in's state. Only a test's own call marks a purchase paid, once per call.</summary>
	public static class Store
	{
		internal static readonly List<string> paid = new List<string>();
		public static void MarkPaid(string sku) { paid.Add(sku); }
	}
}

/// <summary>Leaderboard stand-in: logs each score and keeps the best per board.</summary>
public static class GooglePlayCenterWrapper
{
	public static string leaderboard_kill_board = "leaderboard_kill_board";
	internal static readonly Dictionary<string, int> best = new Dictionary<string, int>();

	public static void SubmitScore(string leaderboard, int score)
	{
		Debug.Log("[leaderboard] " + leaderboard + " " + score);
		int old;
		if (!best.TryGetValue(leaderboard, out old) || score > old) best[leaderboard] = score;
	}

	public static int BestScore(string leaderboard) { int v; return best.TryGetValue(leaderboard, out v) ? v : 0; }
}
