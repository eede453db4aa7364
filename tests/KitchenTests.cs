/*
 * Plays the kitchen through scripted look and click commands and checks the hand, the Use action,
 * the stoves, the tutorial hints and one fully served order. Looking at an object makes it the
 * thing in sight, Hand picks up or puts down, and Use applies the held item to the object in sight
 * or operates that object. Each test starts the scene with the game command, and one test restarts
 * it midway. The last test reads its whole command list from serve.txt in the test output folder.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitchenTests
{
    [Fact]
    public void HandTakesWhatIsInSightAndPutsItOnlyIntoAContainerThatTakesIt()
    {
        Play.Run("game", "look Drink0");
        // A takeable object offers the Hand button and glows right; with Drink0 held, the client
        // table glows wrong and no button is offered.
        Assert.Contains("Buttons: Hand\n  Hand: empty | In sight: Drink0 (glows right)", Host.Screen());
        Play.Run("click Hand", "look ClientTable1");
        Assert.Contains("Buttons: \n  Hand: Drink0 | In sight: ClientTable1 (glows wrong)", Host.Screen());
        Play.Run("look HandableTray(Clone)", "click Hand");
        Tray tray = Play.Get<Tray>("HandableTray(Clone)");
        Assert.Equal("Drink0", tray.GetContainedItems()[0].name);
        // Taking the drink back from the tray leaves the tray empty.
        Play.Run("look Drink0", "click Hand");
        Assert.Contains("Hand: Drink0", Host.Screen());
        Assert.Empty(tray.GetContainedItems());
    }

    [Fact]
    public void UseCutsWithTheKnifeAndPutsIngredientsAndSaucesOnTheirTargets()
    {
        Play.Run("game", "look Knife", "click Hand", "look Egg");
        // A held knife offers no Use on an egg but cuts the fish, which becomes FishCut in state
        // 1.
        Assert.Null(Host.Find("Use"));
        Play.Run("look Fish", "click Use");
        Assert.Equal("FishCut", Play.Get<Item>("Fish").TypeName);
        Assert.Equal(1, Play.Get<Item>("Fish").CurrentState);
        // The knife goes onto the counter to free the hand for the egg; using the egg on the udon
        // consumes it and empties the hand.
        Play.Run("look Counter", "click Hand", "look Egg", "click Hand", "look Udon1", "click Use");
        Item udon = Play.Get<Item>("Udon1");
        Assert.Equal("UdonEgg", udon.TypeName);
        Assert.Null(Host.Find("Egg"));
        Assert.Contains("Hand: empty", Host.Screen());
        Play.Run("look Mustard", "click Hand", "look Udon1", "click Use", "look Kepchuk", "click Hand", "look Nori", "click Use");
        // udon.info lists the added ingredients, separated by spaces, in the order they went in.
        Assert.Equal("Egg Mustard", udon.info);
        Assert.Equal("Kepchuk", Play.Get<Tray>("Nori").GetContainedItems()[0].TypeName);
        Assert.Contains("Hand: empty", Host.Screen());
    }

    [Fact]
    public void StoveCooksUdonAndThePanCooksRiceGivesThreeRiceAndBurnsWhenLeft()
    {
        Play.Run("game", "look Udon1", "click Hand", "look UdonStove", "click Hand");
        // Raw udon on the stove offers no Use, but udon with an egg can be cooked.
        Assert.Null(Host.Find("Use"));
        Play.Run("look Egg", "click Hand", "look Udon1", "click Use", "look UdonStove", "click Use", "wait 10");
        Item udon = Play.Get<Item>("Udon1");
        Assert.Equal("UdonEgg", udon.TypeName);
        // After ten seconds the udon is still UdonEgg; by eleven it is UdonReady in state 5.
        Play.Run("wait 1");
        Assert.Equal("UdonReady", udon.TypeName);
        Assert.Equal(5, udon.CurrentState);

        Play.Run("look RiceStove", "click Use", "wait 17");
        Pan pan = Play.Get<Pan>("RicePan");
        Assert.Equal("ReadyRicePan", pan.TypeName);
        // Use on the ready pan sets out three rice portions at RiceSpot, and the pan state counts
        // down to 0 as each one is carried to the tray.
        Play.Run("click Use");
        Transform rice = Host.Find("RiceSpot").transform;
        Assert.Equal(3, rice.childCount);
        Assert.Equal(3, pan.CurrentState);
        for (int i = 0; i < 3; i++)
        {
            Host.Look(rice.GetChild(0).gameObject);
            Engine.Frame();
            Play.Run("click Hand", "look HandableTray(Clone)", "click Hand");
        }
        Engine.Frame();
        Assert.Equal(0, pan.CurrentState);

        // In a fresh game, rice left on for 26 seconds leaves an EmptyPan.
        Play.Run("game", "look RiceStove", "click Use", "wait 26");
        pan = Play.Get<Pan>("RicePan");
        Assert.Equal("EmptyPan", pan.TypeName);
        // The burnt pan can still be switched off, and the stove then cooks again.
        Play.Run("wait 1", "click Use", "wait 1");
        Assert.Equal("RicePan", pan.TypeName);
        Assert.Contains("Buttons: Help Use", Host.Screen());
    }

    [Fact]
    public void TutorialHintsFollowTheStepsAndStayOnTheLast()
    {
        Play.Run("game", "look Egg", "click Hand", "look Udon1", "click Use");
        // After the egg step, the hint moves on to sauces with image hint2.
        Assert.Equal("Pour a sauce into the udon", Play.Get<Text>("HelpText").text);
        Assert.Equal("hint2", Play.Get<Image>("HelpImage").sprite.name);
        foreach (var sauce in new[] { "Mustard", "Mayonnaise", "Kepchuk" })
        {
            Play.Run("look " + sauce, "click Hand", "look Nori", "click Use");
        }
        // The sauce, udon-cooking and rice steps advance the hint to image hint7.
        Play.Run("look Udon1", "click Hand", "look UdonStove", "click Hand", "click Use", "look RiceStove", "click Use", "wait 17", "click Use");
        Assert.Equal("hint7", Play.Get<Image>("HelpImage").sprite.name);
        Host.Look(Host.Find("RiceSpot").transform.GetChild(0).gameObject);
        Engine.Frame();
        Play.Run("click Hand", "look Nori", "click Use");
        Assert.Equal("NoriRice", Play.Get<Item>("Nori").TypeName);
        // Rice in the nori reaches the final serving hint.
        Assert.Equal("Serve the drink, the udon and the sushi on a tray", Play.Get<Text>("HelpText").text);
    }

    [Fact]
    public void TheHandServesTheFirstCustomerAWholeOrder()
    {
        string output = Play.Run(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "serve.txt")));
        // Match and Mistakes are printed during the scripted run, and OrderTable1 ends empty
        // because its tray was served.
        Assert.Contains("Match = 4\nMistakes = 0", output);
        // 10, 20 for fish sushi, 15 for egg udon, 10 for its sauce, and no mood bonus at mood 2.
        Assert.Equal("55", Play.Get<Text>("Money").text);
        Assert.Empty(Play.Get<Tray>("OrderTable1").GetContainedItems());
    }
}
