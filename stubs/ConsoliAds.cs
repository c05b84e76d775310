// Stand-in for the ConsoliAds ad SDK, not the SDK: it shows no ad and logs each call.
using UnityEngine;

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance { get { return instance ?? (instance = new ConsoliAds()); } }

    public void Show(int sceneIndex) { Debug.Log("ConsoliAds.Show(" + sceneIndex + ")"); }
    public void LoadInterstitial(int sceneIndex) { Debug.Log("ConsoliAds.LoadInterstitial(" + sceneIndex + ")"); }
}
