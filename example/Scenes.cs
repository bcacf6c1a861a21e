// The example's scenes, built in code as Unity would build them from their scene files.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and fills the fields the game's scripts use; objects appear on the
/// screen in the order they are made here.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // LoadScene clears the objects and runs the builder stored under the scene's name.
        Engine.scenes["Main"] = MainScene;
        Engine.scenes["Wheel"] = WheelScene;
        Engine.scenes["Card"] = CardScene;
        // The Redeem scene holds only a TopBar.
        Engine.scenes["Redeem"] = () => Object("TopBar").AddComponent<TopBar>();
    }

    private static void MainScene()
    {
        // Fields are set when the scene is built, so they are filled before Start runs on the
        // first frame.
        Object("MainManager").AddComponent<MainManager>().TotalCoinsText = Text("TotalCoins");
        Object("ApplovinListener").AddComponent<ApplovinListener>();
        Text("InformationPanel", null, "Information").gameObject.AddComponent<InformationPanel>();
    }

    private static void WheelScene()
    {
        var wheel = Object("Wheel").AddComponent<Wheel>();
        wheel.canvas = Object("Canvas").AddComponent<Canvas>();
        wheel.spinButton = Object("SpinButton").AddComponent<Button>();
        wheel.wheel = Object("WheelImage");
        wheel.totalCoinText = Text("TotalCoins");
        wheel.turnGroup = Object("TurnGroup");
        // The ten turn images are children of TurnGroup, so hiding TurnGroup hides them all.
        wheel.turnsImage = Enumerable.Range(1, 10).Select(i => Object("Turn" + i, wheel.turnGroup).AddComponent<Image>()).ToArray();
        wheel.TimerText = Text("Timer");
        // The timer and the result panel start hidden; the scripts show them.
        wheel.TimerText.gameObject.SetActive(false);
        wheel.resultPanel = Object("ResultPanel");
        wheel.resultPanel.SetActive(false);
        wheel.earnCoins = Text("EarnCoins", wheel.resultPanel);
        wheel.InternetPanel = Object("InternetPanel");
    }

    private static void CardScene()
    {
        var manager = Object("CardManager").AddComponent<CardManager>();
        manager.timeForOneTurn = 5;
        manager.TotalCoinsText = Text("TotalCoins");
        manager.TurnText = Text("CardTurns");
        manager.TimerText = Text("Timer");
        manager.resultPanel = Object("ResultPanel");
        manager.earnCoinsText = Text("EarnCoins", manager.resultPanel);
        manager.InternetPanel = Object("InternetPanel");
        manager.InvisiblePanel = Object("InvisiblePanel");
        // Each card gets an inactive CardFront holding an Image and a Value text; cardValues[i] is
        // the value of card i + 1, and all cards share the manager's result panel.
        manager.cardValues = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            var card = Object("Card" + (i + 1)).AddComponent<Card>();
            card.resultPanel = manager.resultPanel;
            card.cardFront = Object("CardFront", card.gameObject);
            card.cardFront.SetActive(false);
            Object("Image", card.cardFront).AddComponent<Image>();
            manager.cardValues[i] = Text("Value", card.cardFront);
        }
        Object("TopBar").AddComponent<TopBar>();
    }

    /// <summary>
    /// A new GameObject adds itself to Engine.objects; a null parent leaves the object at the top
    /// level.
    /// </summary>
    private static GameObject Object(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    /// <summary>
    /// The text starts empty unless one is given.
    /// </summary>
    private static Text Text(string name, GameObject parent = null, string text = "")
    {
        var component = Object(name, parent).AddComponent<Text>();
        component.text = text;
        return component;
    }
}
