// The example plays the engine's part: it loads the Main scene, reads one command a line, runs frames
// and prints the screen. It saves the PlayerPrefs when the input ends or the game quits, as Unity does.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame moves Time.time on by 0.02 s, so "wait 5" runs about 250 frames.
    /// </summary>
    private const float frameTime = 0.02f;

    public static void Main()
    {
        // The scenes must be registered before LoadScene, which looks each name up in
        // Engine.scenes; the empty command then runs the first frames, so each script's Start runs
        // before the first screen is printed.
        Scenes.Register();
        SceneManager.LoadScene("Main");
        Console.WriteLine(Command(""));
        string line;
        // Reading stops when a script quits the game, as escape can do, or at the end of the
        // input.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
        PlayerPrefs.Save();
    }

    // Calls what the scene's button or the device does for the command, runs frames and returns the screen.
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Both are looked up in the scene shown before the command, so a command that changes the
        // scene acts on the old scene's components.
        var wheel = Find<Wheel>();
        var cardManager = Find<CardManager>();
        var key = KeyCode.None;
        // With no "wait", a command runs 0.1 s, about five frames.
        float seconds = 0.1f;
        switch (words.FirstOrDefault())
        {
            case "wheel": Find<MainManager>()?.ChangeScene("Wheel"); break;
            case "card": Find<MainManager>()?.ChangeScene("Card"); break;
            case "rate": Find<MainManager>()?.RateUs(); break;
            // The three events are sent in the order the listener receives them when a rewarded ad
            // is shown and closed.
            case "ad":
                foreach (var ev in new[] { "DISPLAYEDREWARDED", "REWARDAPPROVED", "HIDDENREWARDED" })
                    Find<ApplovinListener>()?.gameObject.SendMessage("onAppLovinEventReceived", ev);
                break;
            case "spin":
                // A spin is done only while the button is interactable, as a disabled button can't
                // be pressed.
                if (wheel != null && wheel.spinButton.interactable)
                    wheel.TurnTheWheel();
                break;
            case "share": wheel?.shareText(); break;
            case "double": wheel?.DoubleReward(); break;
            case "back":
                // The Wheel scene has its own back button; the other scenes use the TopBar's.
                if (wheel != null)
                    wheel.BackButton();
                else
                    Find<TopBar>()?.BackButton();
                break;
            case "flip":
                var cards = FindAll<Card>();
                // Cards are numbered from 1 in the order they were created; a missing, unreadable
                // or out-of-range number does nothing, so "flip 4" with three cards only runs
                // frames.
                if (words.Length > 1 && int.TryParse(words[1], out var number) && number >= 1 && number <= cards.Length)
                    cards[number - 1].FlipCard();
                break;
            case "again": cardManager?.PlayAgain(); break;
            case "redeem": cardManager?.RedeemScene(); break;
            // The key is pressed only in the first frame, where Input.GetKeyDown sees it.
            case "escape": key = KeyCode.Escape; break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            // An unreadable or missing number leaves seconds at 0, so only the one frame below
            // runs.
            case "wait": float.TryParse(words.ElementAtOrDefault(1), out seconds); break;
        }
        Engine.Frame(frameTime, key);
        // The first frame already counts for 0.02 s; later frames stop early if the game quits.
        for (float time = frameTime; time < seconds && !Engine.quit; time += frameTime)
            Engine.Frame(frameTime);
        return Screen();
    }

    /// <summary>
    /// Looks at every object of the scene in creation order, inactive ones included.
    /// </summary>
    public static T[] FindAll<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

    public static T Find<T>() where T : Component => FindAll<T>().FirstOrDefault();

    /// <summary>
    /// Lists only active objects, each with its text in quotes, " [off]" for a disabled button and
    /// " [dim]" for an image whose color is not white, after the scene's name, e.g. Main |
    /// MainManager | TotalCoins "70".
    /// </summary>
    public static string Screen() => string.Join(" | ", Engine.objects.Where(o => o.activeInHierarchy).Select(o =>
        o.name
        + (o.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : "")
        + (o.GetComponent<Button>()?.interactable == false ? " [off]" : "")
        + (o.GetComponent<Image>() is Image image && !image.color.Equals(Color.white) ? " [dim]" : ""))
        .Prepend(Engine.scene));
}
