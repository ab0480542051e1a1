// Stand-in for AdmobManager, the ad service: ShowInterstitial and ShowRewardVideo print that an ad
// was asked for. No ad is shown and no reward is granted. Kept across scene loads.
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager instance;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial() => Debug.Log("ad service: an interstitial is asked for");

    public void ShowRewardVideo() => Debug.Log("ad service: a reward video is asked for; none is shown, no reward is granted");
}
