/*
 * Adds 50 coins to the PlayerPrefs total when an ad event string contains REWARD.
 */
using UnityEngine;

public class ApplovinListener : MonoBehaviour
{
    private int totalCoins;

    public void Update()
    {
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
    }

    private void onAppLovinEventReceived(string ev)
    {
        Debug.Log(ev);
        if (ev.Contains("REWARD"))
        {
            Rewarded();
        }
    }

    public void Rewarded()
    {
        // Once this sets the flag true, later reward events add nothing while it stays true; e.g.
        // a total of 120 becomes 170 only once.
        if (ApplovinAds.isRewarded == false)
        {
            totalCoins += 50;
            PlayerPrefs.SetInt("TotalCoins", totalCoins);
            ApplovinAds.isRewarded = true;
        }
    }
}
