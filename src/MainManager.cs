/*
 * Serves as the main menu. Each frame it shows the stored coin total and quits on Escape, and it
 * offers scene loading by name and opens the store page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour
{
    public int totalCoins;
    public Text TotalCoinsText;

    // Use this for initialization
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Read every frame, so coins stored by other screens show up here without extra wiring.
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        TotalCoinsText.text = totalCoins.ToString();
    }

    public void ChangeScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rewardapp");
    }
}
