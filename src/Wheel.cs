/*
 * Runs a prize wheel whose spins are limited and stored under SpinTurns. TurnTheWheel picks a
 * target angle, and Update eases the wheel there over five seconds. It then spends a spin, maps
 * the stopping angle to a coin prize and adds it to TotalCoins. Each frame Update also shows the
 * offline panel, tints one turn icon per spent spin and, while spins remain, stamps the time under
 * PlayDateSpin. With none left, dayCheck counts down from that stamp and refills ten spins after
 * timeForOneTurn hours. shareText sends a plain-text share intent on Android.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Wheel : MonoBehaviour
{
    /// <summary>
    /// Hours the spins take to refill after running out; dayCheck compares whole elapsed hours
    /// against it.
    /// </summary>
    public int timeForOneTurn = 5;

    public Button spinButton;
    public GameObject wheel;

    public int totalCoin;
    public Text totalCoinText;

    public int numOfTurns;
    public Image[] turnsImage;
    public Text TimerText;
    public GameObject turnGroup;
    public GameObject resultPanel;
    public Text earnCoins;
    public Canvas canvas;
    public int wheelDoubleReward;

    private float[] sectorsAngles;
    /// <summary>
    /// Target rotation in degrees, always negative after TurnTheWheel.
    /// </summary>
    private float finalAngle;
    private bool isStarted;
    /// <summary>
    /// Seconds elapsed in the current spin, capped at five by Update.
    /// </summary>
    private float currentLerpRotationTime;
    /// <summary>
    /// Angle the next spin eases from, and the key GiveAwardByAngle switches on.
    /// </summary>
    private float startAngle;
    public GameObject InternetPanel;

    private string body = "Free Gift :\n  https://play.google.com/store/apps/details?id=com.example.shareapp";
    private string subject = "share";

    // Use this for initialization
    public void Start()
    {
        numOfTurns = PlayerPrefs.GetInt("SpinTurns", 10);
        wheelDoubleReward = PlayerPrefs.GetInt("wheelDoubleReward", 2);
    }

    public void TurnTheWheel()
    {
        // Twelve stops 30 degrees apart; Range with int bounds excludes the upper bound, so any of
        // the twelve can be picked.
        sectorsAngles = new[] { 0f, 30f, 60f, 90f, 120f, 150f, 180f, 210f, 240f, 270f, 300f, 330f };
        currentLerpRotationTime = 0f;
        int fullCircles = 5;
        float randomFinalAngle = sectorsAngles[UnityEngine.Random.Range(0, sectorsAngles.Length)];

        // E.g. picking 90 gives -(5 * 360 + 90) = -1890, so the wheel travels from startAngle
        // through about five turns before stopping.
        finalAngle = -(fullCircles * 360 + randomFinalAngle);

        // Update animates only while this flag is set; otherwise it returns before touching the
        // wheel.
        isStarted = true;

        if (numOfTurns % 2 == 0)
        Debug.Log("Show");
    }

    private void Update()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            InternetPanel.SetActive(true);
        }
        else
        {
            InternetPanel.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Main");
        }

        totalCoin = PlayerPrefs.GetInt("TotalCoins", 0);
        totalCoinText.text = totalCoin.ToString();

        // Runs before the spin logic, so the icons reflect the count reloaded at the end of the
        // previous frame.
        turnCheck();

        if (numOfTurns > 0)
        {
            try
            {
                // Rewritten every frame while spins remain, so dayCheck times the refill from the
                // last frame a spin was still available.
                PlayerPrefs.SetString("PlayDateSpin", DateTime.Now + string.Empty);
            }
            catch (FormatException)
            {
                Debug.Log("Nothing");
            }

            if (!isStarted)
                return;

            float maxLerpTime = 5f;
            currentLerpRotationTime += Time.deltaTime;

            // When time is up the spin ends in this same frame, and t becomes 1 below, so the
            // wheel lands exactly on finalAngle.
            if (currentLerpRotationTime > maxLerpTime || wheel.transform.eulerAngles.z == finalAngle)
            {
                currentLerpRotationTime = maxLerpTime;
                isStarted = false;
                // The C# remainder keeps the dividend's sign, e.g. -1890 % 360 = -90 and -1800 %
                // 360 = -0, matching the case labels.
                startAngle = finalAngle % 360;
                // One expression updates both the field and the stored SpinTurns.
                PlayerPrefs.SetInt("SpinTurns", numOfTurns -= 1);
                GiveAwardByAngle();
            }

            float t = currentLerpRotationTime / maxLerpTime;

            // Smootherstep 6t^5 - 15t^4 + 10t^3 starts and ends at zero speed, e.g. t = 0.25 gives
            // about 0.104 and t = 0.5 gives 0.5.
            t = t * t * t * (t * (6f * t - 15f) + 10f);

            // On the stop frame startAngle is already replaced, but with t = 1 Lerp still returns
            // finalAngle.
            float angle = Mathf.Lerp(startAngle, finalAngle, t);
            wheel.transform.eulerAngles = new Vector3(0, 0, angle);
        }

        // Not an else of the block above: if the last spin was spent this frame, the field is
        // already 0 and the timer view appears at once.
        if (numOfTurns <= 0)
        {
            Debug.Log(string.Empty + numOfTurns);
            spinButton.interactable = false;
            turnGroup.SetActive(false);
            TimerText.gameObject.SetActive(true);
            dayCheck();
        }

        // Reloaded last, so a refill that dayCheck wrote this frame is in the field before the
        // next frame.
        numOfTurns = PlayerPrefs.GetInt("SpinTurns", 10);
        wheelDoubleReward = PlayerPrefs.GetInt("wheelDoubleReward", 2);
    }

    public void shareText()
    {
        // Builds an ACTION_SEND intent carrying subject and body as EXTRA_SUBJECT and EXTRA_TEXT,
        // then starts it from Unity's current activity; these classes work only in an Android
        // player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    private void GiveAwardByAngle()
    {
        // The cast truncates, but startAngle holds exact multiples of -30 after a spin, so each
        // sector hits one of the twelve cases, and -0 becomes 0.
        switch ((int)startAngle)
        {
            case 0:
                {
                    RewardCoins(50);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -30:
                {
                    RewardCoins(30);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -60:
                {
                    RewardCoins(130);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -90:
                {
                    RewardCoins(40);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -120:
                {
                    RewardCoins(0);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -150:
                {
                    RewardCoins(20);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -180:
                {
                    RewardCoins(80);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -210:
                {
                    RewardCoins(60);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -240:
                {
                    RewardCoins(10);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -270:
                {
                    RewardCoins(120);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -300:
                {
                    RewardCoins(100);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }

            case -330:
                {
                    RewardCoins(90);
                    Debug.Log(startAngle + string.Empty);
                    break;
                }
        }
    }

    private void RewardCoins(int awardCoins)
    {
        // Adds to the value Update loaded from TotalCoins earlier this frame, so coins stored by
        // other screens are kept.
        totalCoin += awardCoins;
        PlayerPrefs.SetInt("TotalCoins", totalCoin);
        resultPanel.SetActive(true);
        spinButton.interactable = true;
        earnCoins.text = "+" + awardCoins.ToString();

        // A zero prize still shows the result panel and re-enables the button, but starts no
        // coroutine.
        if (awardCoins != 0)
        {
            StartCoroutine(InstantiateCoins(20));
        }
    }

    public void turnCheck()
    {
        // Any count from 0 to 10 calls DisableTurns with that same count; other values leave the
        // icons unchanged.
        switch (numOfTurns)
        {
            case 10:
                DisableTurns(10);
                break;

            case 9:
                DisableTurns(9);
                break;

            case 8:
                DisableTurns(8);
                break;

            case 7:
                DisableTurns(7);
                break;

            case 6:
                DisableTurns(6);
                break;

            case 5:
                DisableTurns(5);
                break;

            case 4:
                DisableTurns(4);
                break;

            case 3:
                DisableTurns(3);
                break;

            case 2:
                DisableTurns(2);
                break;

            case 1:
                DisableTurns(1);
                break;

            case 0:
                DisableTurns(0);
                break;

            default:
                break;
        }
    }

    public void DisableTurns(int turns)
    {
        // Tints the first 10 - turns icons, e.g. 7 spins left tints icons 0 to 2; only FullTurns
        // restores white.
        for (int i = 0; i < 10 - turns; i++)
        {
            turnsImage[i].GetComponent<Image>().color = new Color32(0x80, 0xff, 0xE1, 100);
        }
    }

    public void dayCheck()
    {
        string PlayDate = PlayerPrefs.GetString("PlayDateSpin");
        DateTime oldDate = Convert.ToDateTime(PlayDate);
        DateTime newDate = DateTime.Now;
        TimeSpan difference = newDate.Subtract(oldDate);
        // If any computed part falls outside the DateTime ranges, the constructor throws and the
        // label keeps its previous text.
        try
        {
            // Only the clock fields are used: hours = timeForOneTurn - whole hours - 1, minutes =
            // 59 - elapsed minutes, seconds = 59 - elapsed seconds. E.g. 5 hours with 1h 20m 15s
            // elapsed shows 03 : 39 : 44.
            DateTime time = new DateTime(2012, 1, 17, timeForOneTurn - (int)difference.TotalHours - 1, 60 - difference.Minutes - 1, 60 - difference.Seconds - 1);
            TimerText.text = string.Format("{0: HH : mm : ss}", time);
        }
        catch (ArgumentOutOfRangeException)
        {
        }

        // With 5 hours, an elapsed 4h 59m gives 5 - 4 = 1 and keeps waiting, while 5h gives 0 and
        // refills.
        if (timeForOneTurn - (int)difference.TotalHours < 1)
        {
            Debug.Log("New Reward!");
            // Time To FullTurns
            string newPlayDate = Convert.ToString(newDate);
            // The new stamp and the ten spins are stored together, and the reload at the end of
            // Update brings the field back to 10.
            PlayerPrefs.SetString("PlayDateSpin", newPlayDate);
            PlayerPrefs.SetInt("SpinTurns", 10);
            isStarted = false;
            FullTurns();
        }
    }

    public void FullTurns()
    {
        // Needs at least ten entries in turnsImage; it undoes the tint that DisableTurns applied.
        for (int i = 0; i < 10; i++)
        {
            turnsImage[i].GetComponent<Image>().color = Color.white;
        }

        spinButton.interactable = true;
        turnGroup.SetActive(true);
        TimerText.gameObject.SetActive(false);
    }

    public void BackButton()
    {
        SceneManager.LoadScene("Main");
    }

    public void DoubleReward()
    {
        // One expression decrements the field and stores the result, e.g. 2 becomes 1.
        PlayerPrefs.SetInt("wheelDoubleReward", wheelDoubleReward -= 1);
    }

    public IEnumerator InstantiateCoins(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // A delay this short ends by the next frame, so the loop lasts about count frames.
            yield return new WaitForSeconds(0.000000000000005f);
        }
    }
}
