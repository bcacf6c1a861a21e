/*
 * Runs the card screen. At start it deals random values from a fixed list onto the card texts and
 * sums them as the coins on offer. Each frame it reloads coins and turns from PlayerPrefs, toggles
 * the offline panels and refreshes the labels. While turns remain it stamps the current time under
 * PlayDateCard. Once they run out, it shows a countdown from that stamp and refills 50 turns when
 * the countdown ends.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CardManager : MonoBehaviour
{
	string[] cardName;
	public Text[] cardValues;
	public Text earnCoinsText;
	public int earnCoins;
	public GameObject resultPanel;
	public Text TotalCoinsText;
	public int totalCoins;
	public Text TurnText;
	public int cardTurns;
	public int timeForOneTurn;
	public Text TimerText;
	public GameObject InternetPanel;
	public GameObject InvisiblePanel;
	public void Start()
	{
		cardName = new[] { "50", "0", "100", "0", "150", "200", "250", "0", "30", "350", "400", "450" };
		InstantiateCards();
		resultPanel.SetActive(false);
	}

	public void Update()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Not");
			InternetPanel.SetActive(true);
			InvisiblePanel.SetActive(true);
		}
		else
		{
			Debug.Log("Y");
			InternetPanel.SetActive(false);
			InvisiblePanel.SetActive(false);
		}

		totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
		cardTurns = PlayerPrefs.GetInt("CardTurns", 50);
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("Main");
		}

		if (cardTurns > 0)
		{
			Debug.Log("greter");
			try
			{
				// Rewritten every frame while turns remain, so the stored time marks the last
				// frame a turn was still available, and dayCheck counts from it.
				PlayerPrefs.SetString("PlayDateCard", DateTime.Now + string.Empty);
			}
			catch (FormatException)
			{
				Debug.Log("Nothing");
			}

			TimerText.gameObject.SetActive(false);
			TurnText.gameObject.SetActive(true);
		}

		if (cardTurns <= 0)
		{
			Debug.Log("less");
			TimerText.gameObject.SetActive(true);
			TurnText.gameObject.SetActive(false);
			dayCheck();
		}

		TotalCoinsText.text = totalCoins.ToString();
		TurnText.text = cardTurns.ToString();
		earnCoinsText.text = " + " + earnCoins.ToString();
	}

	public void InstantiateCards()
	{
		for (int i = 0; i < cardValues.Length; i++)
		{
			int randomIndex = UnityEngine.Random.Range(0, cardName.Length);
			cardValues[i].text = cardName[randomIndex];
			// Values can repeat because each card draws independently, e.g. cards showing 50, 0
			// and 50 give earnCoins 100, shown as " + 100".
			earnCoins += int.Parse(cardName[randomIndex]);
		}
	}

	public void RedeemScene()
	{
		SceneManager.LoadScene("Redeem");
	}

	public void PlayAgain()
	{
		SceneManager.LoadScene("Card");
	}

	public void dayCheck()
	{
		string PlayDate = PlayerPrefs.GetString("PlayDateCard");
		DateTime oldDate = Convert.ToDateTime(PlayDate);
		DateTime newDate = DateTime.Now;
		TimeSpan difference = newDate.Subtract(oldDate);
		try
		{
			// The countdown uses only the clock fields, e.g. 5 hours with 1h 20m 15s elapsed gives
			// 3, 39 and 44.
			DateTime time = new DateTime(2012, 1, 17, timeForOneTurn - (int)difference.TotalHours - 1, 60 - difference.Minutes - 1, 60 - difference.Seconds - 1);
			TimerText.text = string.Format("{0: HH : mm : ss}", time);
		}
		catch (ArgumentOutOfRangeException)
		{
		}

		// Refills once whole elapsed hours reach timeForOneTurn, e.g. with 5, an elapsed 5h gives
		// 5 - 5 = 0 < 1.
		if (timeForOneTurn - (int)difference.TotalHours < 1)
		{
			Debug.Log("full Turns");
			// Time To FullTurns
			string newPlayDate = Convert.ToString(newDate);
			PlayerPrefs.SetString("PlayDateCard", newPlayDate);
			PlayerPrefs.SetInt("CardTurns", 50);
			TimerText.gameObject.SetActive(false);
			TurnText.gameObject.SetActive(true);
		}
	}
}
