/*
 * Tests that drive the game as the example does, typing commands through Program.Command and
 * checking the screen string and the PlayerPrefs values. Engine, PlayerPrefs, Console.Out and
 * several game fields are static, so the constructor resets them before each test and the tests
 * run one at a time. Open loads a scene and runs one command so that Start has run before anything
 * is checked. Output catches what a command prints, such as opened URLs and Android intents.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the game as the example does: load a scene, type commands, read the screen and the PlayerPrefs.
public class GameTests
{
    /// <summary>
    /// Coins of each 30° sector of the wheel, indexed as computed from the wheel's angle below.
    /// </summary>
    private static readonly int[] sectorCoins = { 50, 30, 130, 40, 0, 20, 80, 60, 10, 120, 100, 90 };
    /// <summary>
    /// The values a dealt card can show, as strings to match the card texts.
    /// </summary>
    private static readonly string[] cardList = { "50", "0", "100", "0", "150", "200", "250", "0", "30", "350", "400", "450" };

    public GameTests()
    {
        // DeleteAll replaces the values in memory, so the prefs file is never read during a test.
        PlayerPrefs.DeleteAll();
        Card.cardCounter = 0;
        ApplovinAds.isRewarded = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.quit = false;
        Scenes.Register();
    }

    /// <summary>
    /// Reads 0 while no coins were ever stored.
    /// </summary>
    private static int Coins => PlayerPrefs.GetInt("TotalCoins", 0);

    private static string Open(string scene)
    {
        SceneManager.LoadScene(scene);
        return Program.Command("");
    }

    private static string Output(string command)
    {
        // The command's console writes are collected here and the console is restored before
        // returning.
        var output = new StringWriter();
        var standardOutput = Console.Out;
        Console.SetOut(output);
        Program.Command(command);
        Console.SetOut(standardOutput);
        return output.ToString();
    }

    [Fact]
    public void MainScreenShowsTheBalanceOpensTheGamesRatesAndQuitsOnEscape()
    {
        PlayerPrefs.SetInt("TotalCoins", 70);
        Assert.StartsWith("Main | MainManager | TotalCoins \"70\"", Open("Main"));
        Assert.StartsWith("Wheel |", Program.Command("wheel"));
        Open("Main");
        Assert.StartsWith("Card |", Program.Command("card"));
        Open("Main");
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.rewardapp", Output("rate"));
        Program.Command("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EverySpinPaysTheSectorTheWheelStopsOnThenTheSpinsRunOut()
    {
        Open("Wheel");
        var wheel = Program.Find<Wheel>();
        for (int turn = 1; turn <= 10; turn++)
        {
            int before = Coins;
            Program.Command("spin");
            // Five seconds of frames let the spin finish before its result is read.
            Program.Command("wait 5");
            // The sector is read from the stopped angle: z = 300 gives (360 - 300) % 360 / 30 = 2,
            // so the spin must pay sectorCoins[2] = 130; z = 0 gives sector 0 and 50 coins.
            int sector = (int)Math.Round((360 - wheel.wheel.transform.eulerAngles.z) % 360 / 30);
            Assert.Equal(before + sectorCoins[sector], Coins);
            Assert.Equal("+" + sectorCoins[sector], wheel.earnCoins.text);
            Assert.Equal(10 - turn, PlayerPrefs.GetInt("SpinTurns", 10));
            // One turn image is dimmed for each spin used.
            Assert.Equal(turn, wheel.turnsImage.Count(image => !image.color.Equals(Color.white)));
        }
        // After the tenth spin the button is off, the countdown shows and the turn images are
        // hidden.
        var screen = Program.Command("");
        Assert.Contains("SpinButton [off]", screen);
        Assert.Contains("Timer", screen);
        Assert.DoesNotContain("TurnGroup", screen);
    }

    [Fact]
    public void TurnsComeBackOnlyFiveHoursAfterTheLastPlay()
    {
        // Each entry gives the scene, its turns key, its last-play-date key, the full count of
        // turns and a text that appears only while the turn counter shows.
        foreach (var (scene, turns, playDate, full, counter) in new[] { ("Wheel", "SpinTurns", "PlayDateSpin", 10, "TurnGroup"), ("Card", "CardTurns", "PlayDateCard", 50, "CardTurns \"") })
        {
            PlayerPrefs.SetInt(turns, 0);
            // Played 4.9 hours ago leaves 0.1 hours, six minutes, less the time since, so the
            // timer starts with 00 : 05.
            PlayerPrefs.SetString(playDate, DateTime.Now.AddHours(-4.9) + string.Empty);
            var countdown = Open(scene);
            Assert.Contains("Timer \" 00 : 05 :", countdown);
            Assert.DoesNotContain(counter, countdown);
            Assert.Equal(0, PlayerPrefs.GetInt(turns, full));
            // Moving the last play to five hours ago refills the turns on the next frame, with no
            // reload.
            PlayerPrefs.SetString(playDate, DateTime.Now.AddHours(-5) + string.Empty);
            Program.Command("");
            Assert.Equal(full, PlayerPrefs.GetInt(turns, 0));
            var screen = Program.Command("");
            Assert.DoesNotContain("Timer", screen);
            Assert.Contains(counter, screen);
            // No "[" means no button is off and no image is dimmed.
            Assert.DoesNotContain("[", screen);
            PlayerPrefs.SetInt(turns, 0);
            // A play 25 hours back refills the turns as soon as the scene opens.
            PlayerPrefs.SetString(playDate, DateTime.Now.AddHours(-25) + string.Empty);
            Open(scene);
            Assert.Equal(full, PlayerPrefs.GetInt(turns, 0));
        }
    }

    [Fact]
    public void ShareHandsTheSubjectAndTheGiftTextToTheShareIntent()
    {
        Open("Wheel");
        var intent = Output("share");
        // The intent's calls are listed in the order the share code made them.
        Assert.Contains("startActivity setAction(ACTION_SEND) setType(text/plain) putExtra(EXTRA_SUBJECT, share) putExtra(EXTRA_TEXT, Free Gift :", intent);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.shareapp)", intent);
    }

    [Fact]
    public void EachDoubleRewardTakesOneOfTheTwoChances()
    {
        Open("Wheel");
        Program.Command("double");
        Assert.Equal(1, PlayerPrefs.GetInt("wheelDoubleReward", 2));
        Program.Command("double");
        Assert.Equal(0, PlayerPrefs.GetInt("wheelDoubleReward", 2));
    }

    [Fact]
    public void BackButtonsAndEscapeLeadToMain()
    {
        // Each scene with the command that must lead back to Main.
        foreach (var (scene, command) in new[] { ("Wheel", "back"), ("Wheel", "escape"), ("Card", "back"), ("Card", "escape"), ("Redeem", "back") })
        {
            Open(scene);
            Assert.StartsWith("Main |", Program.Command(command));
        }
        // Escape in these scenes goes back rather than quitting.
        Assert.False(Engine.quit);
    }

    [Fact]
    public void DealGivesEachCardAValueFromTheListAndTheResultTheirSum()
    {
        // The cards are dealt on opening, before any flip, and the result panel stays hidden.
        Assert.DoesNotContain("ResultPanel", Open("Card"));
        var manager = Program.Find<CardManager>();
        Assert.All(manager.cardValues, value => Assert.Contains(value.text, cardList));
        // The result text already holds the sum of the three values, e.g. 50, 0 and 100 give " +
        // 150".
        Assert.Equal(" + " + manager.cardValues.Sum(value => int.Parse(value.text)), manager.earnCoinsText.text);
    }

    [Fact]
    public void FlipsPayTheCardsAndTheThirdUsesATurnAndShowsTheResult()
    {
        Open("Card");
        var values = Program.Find<CardManager>().cardValues.Select(value => int.Parse(value.text)).ToArray();
        // Flipping shows the card front, and with no coins stored the balance equals the first
        // card.
        Assert.Contains("Card1 | CardFront | Image | Value \"" + values[0] + "\"", Program.Command("flip 1"));
        Assert.Equal(values[0], Coins);
        Program.Command("flip 2");
        // Two flips don't yet use a turn.
        Assert.Equal(50, PlayerPrefs.GetInt("CardTurns", 50));
        Assert.Contains("ResultPanel | EarnCoins \" + " + values.Sum() + "\"", Program.Command("flip 3"));
        Assert.Equal(values.Sum(), Coins);
        Assert.Equal(49, PlayerPrefs.GetInt("CardTurns", 50));
        var again = Program.Command("again");
        Assert.StartsWith("Card |", again);
        Assert.DoesNotContain("ResultPanel", again);
        Assert.DoesNotContain("CardFront", again);
        // The Redeem scene holds only its TopBar.
        Assert.Equal("Redeem | TopBar", Program.Command("redeem"));
    }

    [Fact]
    public void OutOfCardTurnsFlipsPayNothingAndTheCountdownShows()
    {
        PlayerPrefs.SetInt("CardTurns", 0);
        // Played just now leaves a little under five hours.
        PlayerPrefs.SetString("PlayDateCard", DateTime.Now + string.Empty);
        var screen = Open("Card");
        Assert.Contains("Timer \" 04 : 59 :", screen);
        Assert.DoesNotContain("CardTurns", screen);
        Program.Command("flip 1");
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void OfflineShowsTheNoInternetPanels()
    {
        foreach (var scene in new[] { "Wheel", "Card" })
        {
            Open(scene);
            var offline = Program.Command("offline");
            Assert.Contains("InternetPanel", offline);
            Assert.Equal(scene == "Card", offline.Contains("InvisiblePanel"));
            // The result panel is left out, so only the internet panels count; both must be gone
            // once online.
            Assert.DoesNotContain("Panel", Program.Command("online").Replace("ResultPanel", ""));
        }
    }

    [Fact]
    public void RewardedAdPaysFiftyCoinsOnceAndOtherEventsNothing()
    {
        PlayerPrefs.SetInt("TotalCoins", 20);
        Open("Main");
        // An event other than the rewarded ones changes nothing.
        Program.Find<ApplovinListener>().gameObject.SendMessage("onAppLovinEventReceived", "DISPLAYEDINTER");
        Assert.Contains("TotalCoins \"20\"", Program.Command(""));
        // The rewarded events add 50 to the 20 stored.
        Assert.Contains("TotalCoins \"70\"", Program.Command("ad"));
    }

    [Fact]
    public void InformationPanelHidesThreeSecondsAfterItShows()
    {
        Assert.Contains("InformationPanel", Open("Main"));
        // Open already ran about 0.1 s, so 2.5 s more stays under three seconds and the next 0.5 s
        // goes past them.
        Assert.Contains("InformationPanel", Program.Command("wait 2.5"));
        Assert.DoesNotContain("InformationPanel", Program.Command("wait 0.5"));
    }
}
