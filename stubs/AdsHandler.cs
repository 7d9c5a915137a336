// Stand-in for the ad services (Chartboost and AdMob): no ad is fetched or shown, a request prints a line.
using System;

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler ();

	public void ShowChartboost ()
	{
		Console.WriteLine ("ad: Chartboost interstitial");
	}

	/// <summary>
	/// The interstitial counts as shown and closed at once, so no ad is ready any more and
	/// SoundController counts down to the next one.
	/// </summary>
	public void InitializeAdmobInterstitial ()
	{
		Console.WriteLine ("ad: AdMob interstitial");
		GameManager.Instance.isAdReady = false;
	}
}
