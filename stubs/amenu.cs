// Stand-in for the ad component on the `init` object (ad services are not rebuilt): ShowAd prints
// that an interstitial ad was shown.
using System;
using UnityEngine;

public class amenu : MonoBehaviour
{
	public void ShowAd() { Console.WriteLine("ad: interstitial shown"); }
}
