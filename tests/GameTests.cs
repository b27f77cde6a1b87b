/*
 * Drives the game only through Game.Start and Game.Play, as typed lines, and checks the status
 * text Play returns or fields read off the found components. Each typed number of seconds becomes
 * Round(seconds / 0.02) frames. Fields set or objects added between Play calls take effect from
 * the next frame.
 */
using UnityEngine;
using Xunit;

// The tests share the engine's static world, so they all stand in this one class and run one at a time.
public class GameTests
{
    static PlayerController Player => Object.FindObjectOfType<PlayerController>();

    // Lvl1 with the first request at shop 1, the one at (5, 0).
    static string Begin()
    {
        // Seeding before Start fixes the Random.Range results from here on, which the shop 1
        // choice above relies on.
        Random.InitState(1);
        Game.Start();
        // Start runs one frame for MainMenu and "Play" runs one more, so each test begins at 2
        // frames of game time, 0.04 s.
        return Game.Play("Play");
    }

    [Fact]
    public void WalkingMovesThePlayerUntilItGoesInside()
    {
        Begin();
        // 0.9 s is 45 frames, with Vertical held at -1 for all of them.
        Assert.Contains("Player=(0.00, -4.40) shown", Game.Play("0.9 Vertical=-1"));
        Game.Play("0.1 Interract=1");
        Assert.Contains("Player=(0.00, -4.50) hidden", Game.Play("1 Vertical=-1"));
    }

    [Fact]
    public void AShopRequestOpensAtTwoSecondsAndCountsDown()
    {
        Begin();
        // Begin's 0.04 s plus 95 frames puts game time at 1.94 s. The next 10 frames reach 2.14 s,
        // past the two-second mark.
        Assert.Contains("Shop1=\"\"", Game.Play("1.9"));
        Assert.Contains("Shop1=\"56\" Shop2=\"\" Shop3=\"\"", Game.Play("0.2"));
        Assert.Contains("Shop1=\"55\"", Game.Play("1"));
    }

    [Fact]
    public void EnteringAShopBuysOnlyWhereARequestIsOpen()
    {
        Begin();
        Game.Play("0.9 Horizontal=1");
        Game.Play("0.9 Horizontal=-1");
        Game.Play("0.9 Vertical=-1");
        Assert.Contains("Shop1=\"56\"", Game.Play("0.1 Interract=1"));
        Game.Play("0.1");
        Game.Play("0.1 Interract=1");
        Game.Play("0.9 Vertical=1");
        Game.Play("0.9 Horizontal=-1");
        Assert.Contains("Shop1=\"54\"", Game.Play("0.1 Interract=1"));
        Assert.Equal(0, Object.FindObjectOfType<Objectives>().score);
        Game.Play("0.1");
        Game.Play("0.1 Interract=1");
        Game.Play("1.8 Horizontal=1");
        Assert.Contains("Shop1=\"\"", Game.Play("0.1 Interract=1"));
        Assert.Equal(1, Object.FindObjectOfType<Objectives>().score);
    }

    [Fact]
    public void ARequestThatRunsOutCostsThePenalty()
    {
        Begin();
        Assert.Contains("HP=6.43", Game.Play("60"));
        Assert.Equal(10, Player.penality);
    }

    [Fact]
    public void HousesHealUpToAHundredLessThePenalty()
    {
        Begin();
        Game.Play("60");
        Game.Play("0.9 Vertical=-1");
        Game.Play("0.1 Interract=1");
        // A bare collider of the default radius 0.5 placed on the player overlaps the player's 0.5
        // trigger. The Host therefore reports the pair as touching from the next frame.
        new GameObject("Stone").AddComponent<Collider2D>().transform.position = Player.transform.position;
        Player.HP = 50;
        Game.Play("2");
        Assert.Equal(70, Player.HP, 0.5);
        Game.Play("4");
        Assert.Equal(90, Player.HP, 0.5);
    }

    [Fact]
    public void TheClockShowsPlayTimeAndRaisesDifficultyEachMinute()
    {
        Begin();
        // 6125 frames on top of Begin's 2 make 6127 frames, which is 122.54 s.
        string status = Game.Play("122.5");
        Assert.Contains("Clock=\"02:02\"", status);
        Assert.Contains("=\"48\"", status);
        Assert.Equal(3, Object.FindObjectOfType<Objectives>().difficulty);
    }

    [Fact]
    public void TheGuardWalksItsWaypointsAndHurtsThePlayerInItsView()
    {
        Begin();
        Assert.Contains("Guard=(10.00, 8.00)", Game.Play("1"));
        Game.Play("2.7 Horizontal=1");
        Game.Play("1.6 Vertical=1");
        Assert.Contains("Player=(13.50, 8.00)", Game.Play("3.5"));
        Assert.Equal(100, Player.HP);
        Game.Play("0.5");
        // The stone touches the player for 15 frames and is then moved away, so its pair with the
        // player gets enter, stay and then exit messages.
        Transform stone = new GameObject("Stone").AddComponent<Collider2D>().transform;
        stone.position = Player.transform.position;
        Game.Play("0.3");
        stone.position = new Vector3();
        Game.Play("1.2");
        Assert.Equal(98, Player.HP, 0.1);
    }

    [Fact]
    public void DeathShowsTheResultsAfterTheDelay()
    {
        Begin();
        // 562.5 s adds 28125 frames and the scene is still Lvl1. The next 50 frames reach
        // GameOver.
        Assert.Contains("Lvl1", Game.Play("562.5"));
        // GameOver has no PlayerController, so Status gives only the scene name and the Result
        // label that Build adds there.
        Assert.Equal("GameOver Result=\"You have bought 0 games, and survived 563 secondes.\"", Game.Play("1"));
    }

    [Fact]
    public void CancelAndTheMenuButtonsChangeScene()
    {
        Begin();
        // MainMenu as built has no Text and no player, so its status is the bare scene name.
        Assert.Equal("MainMenu", Game.Play("0.1 Cancel=1"));
        Assert.StartsWith("Lvl1", Game.Play("Play"));
        Assert.Equal("MainMenu", Game.Play("Menu"));
        Game.Play("Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheTimerCountsDownToTimesUp()
    {
        Assert.Contains("Timer=\"Time Left = 5\"", Begin());
        Assert.Contains("Timer=\"Time Left = 3\"", Game.Play("2.5"));
        Assert.Contains("Timer=\"Times Up!\"", Game.Play("3"));
    }

    [Fact]
    public void DamageIsIgnoredInsideABuilding()
    {
        Begin();
        Game.Play("0.9 Vertical=-1");
        Game.Play("0.1 Interract=1");
        Game.Play("60");
        Assert.True(Player.HP >= 100);
        Assert.Equal(10, Player.penality);
    }

    [Fact]
    public void ASecondGameOverRecordsNothingNew()
    {
        Begin();
        GameManager manager = Object.FindObjectOfType<GameManager>();
        manager.GameOver();
        Object.FindObjectOfType<Objectives>().score = 5;
        manager.GameOver();
        Assert.Equal(0, Object.FindObjectOfType<Persistant>().finalScore);
    }
}
