// Stand-in for the Appodeal ads SDK (AppodealAds.Unity.Api / .Common): there is no ad network
// here, so a rewarded video reports failed-to-load to its listener and an interstitial shows
// nothing. The ad types asked for are kept for the host to read.
using System.Collections.Generic;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
}

namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;

	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int REWARDED_VIDEO = 128;
		static IRewardedVideoAdListener rewardedVideoListener;
		/// <summary>Ad types asked to be shown, in order.</summary>
		public static readonly List<int> shown = new List<int>();

		static Appodeal() { EngineHost.OnReset += () => { shown.Clear(); rewardedVideoListener = null; }; }

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { rewardedVideoListener = listener; }

		public static bool show(int adTypes)
		{
			shown.Add(adTypes);
			if ((adTypes & REWARDED_VIDEO) != 0 && rewardedVideoListener != null) rewardedVideoListener.onRewardedVideoFailedToLoad();
			return false;
		}
	}
}
