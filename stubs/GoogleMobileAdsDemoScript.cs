// Stand-in for the ad service: no ad is fetched or shown; it prints and counts what it would show.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int interstitialsShown;
    public void ShowInterstitial()
    {
        interstitialsShown++;
        Console.WriteLine("Ad: interstitial shown");
    }
}
