// Stand-in for the ad service's component on the main camera: no ad is shown; each request is
// counted.
using UnityEngine;

public class Service : MonoBehaviour
{
    public int AdsRequested;

    public void CallShowAds() => AdsRequested++;
}
