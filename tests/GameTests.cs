/*
 * Drives the game scene through Play and Host commands and checks order timing, payment, panels,
 * the money display and losing. Manager looks up the live GameManager on each access, so it
 * follows a scene that Play.Run("game") has just restarted. WaitForOrder and Serve are the shared
 * helpers: Serve first waits for an order, then moves a tray from a full order table to a free
 * client table, and a test can fill the tray in between. Money is a static field, so tests set or
 * read it directly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static GameManager Manager
    {
        get { return UnityEngine.Object.FindObjectOfType<GameManager>(); }
    }

    /// <summary>
    /// Steps frames until an order exists or the lose panel appears; if neither ever happens, the
    /// loop does not end.
    /// </summary>
    static void WaitForOrder()
    {
        while (Manager.currentOrder == null && Host.Find("LosePanel") == null)
        {
            Engine.Frame();
        }
    }

    // Once the customer who ordered sits, puts the tray of a full order table on the empty client table.
    static void Serve(Action<Tray> fill = null)
    {
        WaitForOrder();
        Host.Wait(5);
        // First throws if neither order table holds a full tray, so a test fails here rather than
        // serving nothing.
        Tray table = new[] { "OrderTable1", "OrderTable2" }.Select(Play.Get<Tray>).First(t => t.IsFull());
        var tray = (Tray)table.GetContainedItems()[0];
        table.RemoveObject(tray);
        if (fill != null)
        {
            // fill runs while the tray sits in neither table, so anything placed here goes out on
            // the served tray.
            fill(tray);
        }
        new[] { "ClientTable1", "ClientTable2" }.Select(Play.Get<Tray>).First(t => !t.IsFull()).PlaceObject(tray);
        // The short wait lets the game react to the placed tray before the caller checks money or
        // tables.
        Host.Wait(0.1f);
    }

    [Fact]
    public void StartResetsMoneyAndMoodPlaysMusicLaysTraysAndTheFirstCustomerWalksIn()
    {
        // Money is set to 50 before the start, so the 0 shown afterwards proves that starting
        // resets it.
        GameManager.Money = 50;
        string output = Play.Run("game");
        Assert.Equal("0", Play.Get<Text>("Money").text);
        Assert.Equal("calm", Play.Get<Image>("Mood").sprite.name);
        Assert.Contains("Sound: GameMusic", output);
        Assert.All(new[] { "OrderTable1", "OrderTable2" }, t => Assert.Equal("Tray", Play.Get<Tray>(t).GetContainedItems()[0].TypeName));
        Assert.Equal("Put an egg into the udon", Play.Get<Text>("HelpText").text);
        // The customer walks in along z, so its z after one second must be larger than at the
        // start.
        float z = Host.Find("Customer1").transform.position.z;
        Play.Run("wait 1");
        Assert.True(Host.Find("Customer1").transform.position.z > z);
    }

    [Fact]
    public void ACustomerOrdersTheTimerCountsDownAndTheCustomerSits()
    {
        Play.Run("game");
        WaitForOrder();
        Assert.Equal(4, Manager.currentOrder.drink);
        Assert.Equal(new[] { "Egg", "Kepchuk" }, Manager.currentOrder.udon);
        Assert.Equal(new[] { "Fish" }, Manager.currentOrder.sushi);
        Engine.Frame();
        // One frame after the order is placed, the timer shows 07:01, and a second later it shows
        // 07:00.
        Assert.Contains("Time: 07:01\n  Order panel open: drink4 | udon egg kepchuk | sushi fish", Host.Screen());
        Play.Run("wait 1");
        Assert.Equal("Time: 07:00", Play.Get<Text>("OrderTimer").text);
        // 07:00 is 420 seconds; 389 more leave 31, still white, and the next second brings 00:30
        // in red, so the colour changes at 30 seconds left.
        Host.Wait(389);
        Assert.Equal(Color.white, Play.Get<Text>("OrderTimer").color);
        Play.Run("wait 1");
        Assert.Equal("Time: 00:30", Play.Get<Text>("OrderTimer").text);
        Assert.Equal(Color.red, Play.Get<Text>("OrderTimer").color);
        Assert.Equal(Host.Find("Seat1").transform.position, Host.Find("Customer1").transform.position);
    }

    [Fact]
    public void ServingPaysByTheRulesTheCustomerBeforeLeavesAndAFreshTrayRefillsAnOrderTable()
    {
        Play.Run("game");
        Serve(tray =>
        {
            var udon = Play.Get<Item>("Udon1");
            udon.TypeName = "UdonReady";
            udon.info = "Egg Kepchuk";
            Play.Get<Item>("Nori").info = "Rice Fish ";
            // The udon is set straight to cooked with egg and kepchuk, and the nori to rice and
            // fish, so the tray holds drink 4, the plate and the udon that the order asked for.
            Array.ForEach(new[] { "Drink4", "Plate", "Udon1" }, item => tray.PlaceObject(Play.Get<Item>(item)));
        });
        // 10, 20 for fish sushi, 15 for egg udon, 10 for its sauce, and no mood bonus at mood 2.
        Assert.Equal(55, GameManager.Money);
        Assert.Equal("55", Play.Get<Text>("Money").text);
        Assert.Single(Play.Get<Tray>("ClientTable1").GetContainedItems());
        Assert.False(Play.Get<Tray>("OrderTable1").IsFull());

        // An empty tray pays 0, shown as red floating text; after it the client table is cleared,
        // OrderTable1 gets a fresh tray and the customer walks back past the seat.
        Serve();
        Assert.Equal(55, GameManager.Money);
        Assert.Contains("Floating text: 0 (red)", Host.Screen());
        Assert.Empty(Play.Get<Tray>("ClientTable1").GetContainedItems());
        Assert.Equal("Tray", Play.Get<Tray>("OrderTable1").GetContainedItems()[0].TypeName);
        Play.Run("wait 1");
        Assert.True(Host.Find("Customer1").transform.position.z < Host.Find("Seat1").transform.position.z);
    }

    [Fact]
    public void PanelsOpenAndCloseAndPauseHoldsTheOrderTimer()
    {
        Play.Run("game");
        WaitForOrder();
        Play.Run("click HideOrder");
        Assert.Contains("Order panel closed", Host.Screen());
        Play.Run("click ShowOrder", "click Help");
        Assert.Contains("Order panel open", Host.Screen());
        Assert.Contains("Help panel open", Host.Screen());
        // Once the order panel is showing, the ShowOrder button is gone.
        Assert.Null(Host.Find("ShowOrder"));
        Play.Run("click CloseHelp", "click Pause");
        Assert.Contains("Help panel closed", Host.Screen());
        string time = Play.Get<Text>("OrderTimer").text;
        Play.Run("wait 5");
        // While paused, the timer text stays the same over five seconds; after Resume, two seconds
        // are enough to change it.
        Assert.Equal(time, Play.Get<Text>("OrderTimer").text);
        Play.Run("click Resume", "wait 2");
        Assert.NotEqual(time, Play.Get<Text>("OrderTimer").text);
    }

    [Fact]
    public void MoneyTextFollowsMoneyAndEachPaymentFloatsUp()
    {
        Play.Run("game", "click Bonus");
        Assert.Equal("100", Play.Get<Text>("Money").text);
        Assert.Contains("Floating text: 100 (green)", Host.Screen());
        Play.Run("wait 2");
        Assert.DoesNotContain("Floating text", Host.Screen());
        // AddMoneyString parses its argument as a number, so a non-numeric string throws
        // FormatException.
        Assert.Throws<FormatException>(() => Manager.AddMoneyString("many"));
    }

    [Fact]
    public void MoodAtMinusTenShowsTheLosePanelStopsTimeAndAsksForTheLoseAd()
    {
        Play.Run("game");
        string output = Play.Capture(() =>
        {
            while (Host.Find("LosePanel") == null)
            {
                // Each empty tray lowers the mood until the lose panel shows; WaitForOrder inside
                // Serve also stops once the panel appears.
                Serve();
            }
        });
        Assert.Equal("furious", Play.Get<Image>("Mood").sprite.name);
        // Time stops by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad asked for: lose", output);
    }
}
