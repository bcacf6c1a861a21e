/*
 * Flips one card and adds the number on its second child's Text to the stored coin total. Every
 * third flip across all cards spends one stored turn, resets the count and shows the result panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    /// <summary>
    /// Static, so the flip count is shared by every Card in the scene and is not reset when a new
    /// card is flipped.
    /// </summary>
    public static int cardCounter = 0;
    public GameObject cardFront;
    public GameObject resultPanel;

    public int cardTurns;

    public void Start()
    {
    }

    public void Update()
    {
        cardTurns = PlayerPrefs.GetInt("CardTurns", 50);
    }

    public void FlipCard()
    {
        if (cardTurns > 0)
        {
            // The child at index 1 must hold a whole number such as "150", or int.Parse throws
            // before any coins are added.
            int cardValue = int.Parse(cardFront.transform.GetChild(1).GetComponent<Text>().text);
            int totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
            totalCoins = totalCoins + cardValue;
            PlayerPrefs.SetInt("TotalCoins", totalCoins);
            cardFront.SetActive(true);
            cardCounter++;
            if (cardCounter == 3)
            {
                // Restart Cards for new game
                cardTurns--;
                PlayerPrefs.SetInt("CardTurns", cardTurns);
                Debug.Log("show result");
                cardCounter = 0;
                resultPanel.SetActive(true);
            }
        }
    }
}
