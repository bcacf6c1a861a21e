/*
 * Holds only the static isRewarded flag, which each test's constructor resets to false.
 */
using UnityEngine;

public class ApplovinAds : MonoBehaviour
{
    public static bool isRewarded;
}
