/*
 * xUnit tests that play whole rounds on the stubbed engine. Each test builds a solo or team round
 * with Game and preference pairs. It then drives the round with Do commands (taps, waits, network
 * and joystick input), EngineHost.Run and Frame, or direct calls on StartGame and
 * GameManager.Instance. Finally it checks objects, texts, gems and PlayerPrefs. Children are
 * picked by fixed index: child 0 of a player holds its body Image, and child 3 is checked together
 * with isShield.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
    /// <summary>
    /// Passed to every Game call in these tests as the same preference pair.
    /// </summary>
    static readonly (string, int) PackTaken = ("FirstTimeRew", 1);

    /// <summary>
    /// The first child's Image carries a player's skin sprite; tests also read its enabled flag and
    /// its Animator.
    /// </summary>
    static Image Body(GameObject go) => go.transform.GetChild(0).GetComponent<Image>();

    static GameObject Child(GameObject go, int index) => go.transform.GetChild(index).gameObject;

    /// <summary>
    /// Counts every MainMenu scene line printed so far in the test, so the count only grows, as the
    /// pause test's 1, 2 and 3 show.
    /// </summary>
    static int MenuLoads() => EngineHost.Printed.Count(line => line == "scene: MainMenu");

    /// <summary>
    /// Both limits are inclusive: x from -10 to 10, y from -6 to 6. A failure message carries the
    /// point as "x,y".
    /// </summary>
    static void InBounds(Vector3 p) => Assert.True(p.x >= -10 && p.x <= 10 && p.y >= -6 && p.y <= 6, p.x + "," + p.y);

    [Fact]
    public void SoloRoundSpawnsRivalsInBoundsWithOtherSkins()
    {
        // Skin 3 and galaxy 2 are chosen, so the player's body and the galaxy must show exactly
        // those sprites.
        StartGame game = Game(false, PackTaken, ("SelectedSkin", 3), ("SelectedGlaxy", 2));
        Assert.Same(game.PlayerSprite[3], Body(game.MyPlayer).sprite);
        Assert.Same(game.GlaxySprite[2], Body(game.Glaxy).sprite);
        // In a solo round, Effect child 2 and the timer show and the team pie chart stays hidden.
        Assert.True(Child(game.Effect, 2).activeSelf && game.Timer.activeSelf && !game.PieChart.activeSelf);
        Assert.Equal(10, game.Penemy.transform.childCount);
        for (int i = 0; i < 10; i++)
        {
            // Every one of the ten rivals must spawn in bounds and wear a skin other than the
            // player's.
            GameObject rival = Child(game.Penemy, i);
            InBounds(rival.transform.position);
            Assert.NotSame(game.PlayerSprite[3], Body(rival).sprite);
        }
    }

    [Fact]
    public void TeamRoundSpawnsThreeSidesWithTheirSkinsAndColours()
    {
        StartGame game = Game(true, PackTaken, ("SelectedSkin", 4));
        GameObject[] rivals = Enumerable.Range(0, 11).Select(i => Child(game.Penemy, i)).ToArray();
        // Each name is joined with its count and trailing 3s and 4s are trimmed, so each side must
        // number 3 or 4 out of the 11. For example, Team1 with 4 members gives "Team14", which
        // trims to "Team1"; a count of 1 would leave "Team11" and fail.
        Assert.Equal(new[] { "Player", "Team1", "Team2" }, rivals.GroupBy(r => r.name).Select(g => g.Key + g.Count()).OrderBy(n => n).Select(n => n.TrimEnd('3', '4')));
        // Rivals 0 and 4 stand for the first and second team; their skins must differ from each
        // other and from the player's chosen skin 4.
        int team1 = Array.IndexOf(game.PlayerSprite, Body(rivals[0]).sprite), team2 = Array.IndexOf(game.PlayerSprite, Body(rivals[4]).sprite);
        Assert.Equal(3, new[] { team1, team2, 4 }.Distinct().Count());
        // Rival 0 is expected at scale 1.1 and rival 8 at 1.
        Assert.Equal(1.1f, rivals[0].transform.localScale.x);
        Assert.Equal(1f, rivals[8].transform.localScale.x);
        Assert.Same(game.PlayerSprite[4], Body(rivals[10]).sprite);
        // Wedges 1 and 2 take the colours of the two teams' skins; TeamColor child 0 takes the
        // colour of the player's skin 4.
        Assert.Equal(game.PieCharCol[team1], Child(game.PieChart, 1).GetComponent<Image>().color);
        Assert.Equal(game.PieCharCol[team2], Child(game.PieChart, 2).GetComponent<Image>().color);
        Assert.Equal(game.PieCharCol[4], Child(game.TeamColor, 0).GetComponent<Image>().color);
    }

    [Fact]
    public void SevenStraightWinsGiveAFiveSecondShield()
    {
        // Seven straight wins must start the round with the shield child on and isShield set; both
        // are off after 5 seconds.
        StartGame game = Game(false, PackTaken, ("ConWins", 7));
        Assert.True(Child(game.MyPlayer, 3).activeSelf && GameManager.Instance.isShield);
        EngineHost.Run(5f);
        Assert.False(Child(game.MyPlayer, 3).activeSelf || GameManager.Instance.isShield);
    }

    [Fact]
    public void SoloCountdownEndsTheRoundWithThePayout()
    {
        StartGame game = Game(false, PackTaken, ("Gems", 100), ("ConWins", 2));
        // After 30 of the round's seconds the clock reads "0:30"; the further 30.1 seconds at 748
        // pass the minute and end the round.
        Do("tap Canvas HideLoading", "wait 30");
        Assert.False(game.Loading.activeSelf);
        Assert.Equal("0:30", Text("Clock"));
        GameManager.Instance.PlayerScore = 40.4f;
        Do("wait 30.1");
        Assert.True(game.ScorePopUp.activeSelf && GameManager.Instance.isStop);
        // A score of 40.4 shows as "40" and adds 40 to the 100 gems, giving 140, while ScoreGems
        // reads "100".
        Assert.Equal(("40", "100", 140), (Text("Score"), Text("ScoreGems"), Gems));
        Assert.True(Child(game.ScorePopUp, 9).activeSelf);
        // The won round raises Wins from 0 to 1 and the streak from 2 to 3.
        Assert.Equal((1, 3), (PlayerPrefs.GetInt("Wins"), PlayerPrefs.GetInt("ConWins")));

        game = Game(false, PackTaken, ("ConWins", 2));
        // Offline, the same end hides ScorePopUp child 9 and resets the streak to 0.
        Do("net off", "tap Canvas HideLoading", "wait 60.1");
        Assert.False(Child(game.ScorePopUp, 9).activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ConWins"));
    }

    [Fact]
    public void SoloDeathAlwaysRevivesAfterFiveSecondsWithAShield()
    {
        StartGame game = Game(false, PackTaken);
        // Death disables the body and Move, then shows the revive popup with the shield on; after
        // 5.1 seconds the player stands on one of the playerpos spots with everything back on.
        game.DestroyObj(game.MyPlayer);
        Assert.False(Body(game.MyPlayer).enabled || game.MyPlayer.GetComponent<Move>().enabled);
        Assert.True(game.RevivePopUp.activeSelf && GameManager.Instance.isShield);
        EngineHost.Run(5.1f);
        Assert.False(game.RevivePopUp.activeSelf);
        Assert.Contains(game.playerpos, p => p.transform.localPosition.Equals(game.MyPlayer.transform.localPosition));
        Assert.True(Child(game.MyPlayer, 3).activeSelf && game.MyPlayer.GetComponent<Move>().enabled && Body(game.MyPlayer).enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Revive"));
        // Three more seconds end the revival shield, and the body's Animator is left in
        // RotateAnim.
        EngineHost.Run(3f);
        Assert.False(Child(game.MyPlayer, 3).activeSelf || GameManager.Instance.isShield);
        Assert.Equal("RotateAnim", EngineHost.AnimatorState(Body(game.MyPlayer).GetComponent<Animator>()));
    }

    [Fact]
    public void TeamRevivesUnderFiftyNeedAVideo()
    {
        StartGame game = Game(true, PackTaken);
        // With the Revive count at 0, a team revive needs a video; tapping WatchVid revives at
        // once and raises Revive to 1.
        game.DestroyObj(game.MyPlayer);
        Assert.True(game.RevivePopUp.activeSelf && game.RevivePopUp.GetComponent<ReviveTimer>().isVid);
        Do("tap Canvas WatchVid");
        Assert.False(game.RevivePopUp.activeSelf || game.EndPopUp.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Revive"));
        game.DestroyObj(game.MyPlayer);
        // Letting the 5.1 seconds pass without the video ends the round with EndPopUp and isStop.
        EngineHost.Run(5.1f);
        Assert.True(game.EndPopUp.activeSelf && GameManager.Instance.isStop);
        // With VideoRespawanTime at 0, death goes straight to EndPopUp and skips the revive popup.
        game.VideoRespawanTime = 0;
        game.EndPopUp.SetActive(false);
        game.DestroyObj(game.MyPlayer);
        Assert.True(game.EndPopUp.activeSelf && !game.RevivePopUp.activeSelf);

        game = Game(true, PackTaken);
        Do("net off");
        // Offline, death shows EndPopUp child 6 instead of child 4, and 1.1 seconds later the
        // round is stopped with Loading hidden.
        game.DestroyObj(game.MyPlayer);
        Assert.True(game.EndPopUp.activeSelf && Child(game.EndPopUp, 6).activeSelf && !Child(game.EndPopUp, 4).activeSelf);
        EngineHost.Run(1.1f);
        Assert.True(GameManager.Instance.isStop && !game.Loading.activeSelf);
    }

    [Fact]
    public void TeamRevivesFromFiftyAreThreeFreeThenTwoByVideoThenTheEnd()
    {
        StartGame game = Game(true, PackTaken, ("Revive", 50));
        for (int death = 1; death <= 5; death++)
        {
            game.DestroyObj(game.MyPlayer);
            Assert.True(game.RevivePopUp.activeSelf);
            // From a count of 50, deaths 1 to 3 revive freely and deaths 4 and 5 need WatchVid,
            // each raising Revive by one (51 to 55); the sixth death ends the round.
            Assert.Equal(death > 3, game.RevivePopUp.GetComponent<ReviveTimer>().isVid);
            if (death > 3)
                Do("tap Canvas WatchVid");
            EngineHost.Run(5.1f);
            Assert.False(game.RevivePopUp.activeSelf || game.EndPopUp.activeSelf);
            Assert.Equal(50 + death, PlayerPrefs.GetInt("Revive"));
        }
        game.DestroyObj(game.MyPlayer);
        Assert.True(game.EndPopUp.activeSelf);
    }

    [Fact]
    public void EatenRivalComesBackInBoundsWithAShieldUnlessBonus()
    {
        StartGame game = Game(false, PackTaken);
        GameObject rival = Child(game.Penemy, 0), bonus = Child(game.Penemy, 1);
        // Rival 1 is marked bonus so that the two eaten rivals can be compared.
        bonus.GetComponent<Enemy>().isBonus = true;
        game.DestroyObj(rival);
        game.DestroyObj(bonus);
        // The eaten rival goes inactive and can't be eaten. After 3 seconds it returns in bounds
        // with its shield and stays protected; the bonus rival returns eatable and without a
        // shield.
        Assert.False(rival.activeSelf || rival.GetComponent<Enemy>().canDestroy);
        EngineHost.Run(3f);
        Assert.True(rival.activeSelf && Child(rival, 3).activeSelf && !rival.GetComponent<Enemy>().canDestroy);
        InBounds(rival.transform.position);
        Assert.True(bonus.activeSelf && bonus.GetComponent<Enemy>().canDestroy && !Child(bonus, 3).activeSelf);
        // 1.5 more seconds end the returned rival's shield and make it eatable again.
        EngineHost.Run(1.5f);
        Assert.True(rival.GetComponent<Enemy>().canDestroy && !Child(rival, 3).activeSelf);
    }

    [Fact]
    public void VideoInTheRoundDoublesTheSoloPayout()
    {
        StartGame game = Game(false, PackTaken, ("Gems", 100));
        // Offline, WatchVid shows NoInterNet; the popup is hidden and the network restored before
        // the round starts.
        Do("net off", "tap Canvas WatchVid");
        Assert.True(game.NoInterNet.activeSelf);
        Do("tap Canvas HideNoInter", "net on", "tap Canvas HideLoading");
        GameManager.Instance.PlayerScore = 30;
        // A score of 30 pays 30 at the end; the video pays 30 more, giving 100 + 60 = 160 gems,
        // with "+60" in CoinsAmount.
        Do("wait 60.1", "tap Canvas WatchVid");
        Assert.Equal(160, Gems);
        Assert.Equal(("+60", "160"), (Text("CoinsAmount"), Text("ScoreGems")));
        // After the video, ScorePopUp child 9 is hidden.
        Assert.False(Child(game.ScorePopUp, 9).activeSelf);
        Do("tap Canvas onContinueClick");
        Assert.True(Printed("scene: MainMenu"));
    }

    [Fact]
    public void TeamRoundEndPaysWithTheBonusAndCountsWinsAndUnlocks()
    {
        StartGame game = Game(true, PackTaken, ("MyFirstTime", 1), ("Gems", 100), ("Enemyeat", 100), ("Wins", 2), ("ConWins", 2));
        // The player's 10 beats Team1's 5 and Team2's 0, so this end counts as a win.
        GameManager.Instance.PlayerScore = 10;
        GameManager.Instance.Team1Score = 5;
        GameManager.Instance.MyPlayerScore = 40;
        // One frame lets the scores reach the pie chart, whose fills the end popup's chart must
        // match at 866.
        EngineHost.Frame();
        game.ShowEndPopUp();
        game.Dead();
        // The expected 44 is MyPlayerScore 40 plus a tenth; DoubleGems is twice that at 88, and
        // gems are 100 + 44 = 144.
        Assert.Equal(("44", "100", "88", 144), (Text("EndScore"), Text("EndGems"), Text("DoubleGems"), Gems));
        Assert.True(Child(game.EndPopUp, 4).activeSelf && !Child(game.EndPopUp, 6).activeSelf);
        for (int i = 0; i < 3; i++)
            Assert.Equal(Child(game.PieChart, i).GetComponent<Image>().fillAmount, Child(Child(game.EndPopUp, 2), i).GetComponent<Image>().fillAmount);
        // The win raises Wins from 2 to 3 and the streak from 2 to 3, sets SkinIndex to 2 and
        // opens skin 1 but not skin 0.
        Assert.Equal((3, 3, 2), (PlayerPrefs.GetInt("Wins"), PlayerPrefs.GetInt("ConWins"), PlayerPrefs.GetInt("SkinIndex")));
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("SkinOpened0"), PlayerPrefs.GetInt("SkinOpened1")));
        Do("tap Canvas WatchVid");
        // The video adds the doubled 88 less the 44 already paid, giving 144 + 44 = 188.
        Assert.Equal((188, "+88"), (Gems, Text("CoinsAmount")));
        GameManager.Instance.Team2Score = 10;
        // With Team2 at 10, level with the player's 10, a second end leaves Wins at 3 and resets
        // the streak to 0.
        game.Dead();
        Assert.Equal((3, 0), (PlayerPrefs.GetInt("Wins"), PlayerPrefs.GetInt("ConWins")));
    }

    [Fact]
    public void PauseResumeHomeAndContinue()
    {
        StartGame game = Game(false, PackTaken);
        // While paused, the clock stays at "1:00" for 2 seconds; after resuming, 2 seconds take it
        // to "0:58".
        Do("tap Canvas HideLoading", "tap Canvas onpauseClick", "wait 2");
        Assert.True(game.pausePopUp.activeSelf);
        Assert.Equal("1:00", Text("Clock"));
        Do("tap Canvas onResumeClick", "wait 2");
        Assert.False(game.pausePopUp.activeSelf || GameManager.Instance.isStop);
        Assert.Equal("0:58", Text("Clock"));
        GameManager.Instance.PlayerScore = 12;
        // Continue shows the 12 points as "+12" and loads the menu once; by 2.1 seconds later a
        // second load has come, and the score is back to 0.
        Do("tap Canvas onContinueClick");
        Assert.Equal("+12", Text("CoinsAmount"));
        Assert.Equal(1, MenuLoads());
        Do("wait 2.1");
        Assert.Equal(2, MenuLoads());
        Assert.Equal(0, GameManager.Instance.PlayerScore);
        // Starting TimeAttack and pressing home loads the menu a third time.
        Do("tap Canvas TimeAttack", "wait 0.1", "tap Canvas onHomeClick");
        Assert.Equal(3, MenuLoads());
    }

    [Fact]
    public void PieGraphFillsAndTurnsTheWedgesByTheScores()
    {
        StartGame game = Game(true, PackTaken);
        Image[] wedges = Enumerable.Range(0, 3).Select(i => Child(game.PieChart, i).GetComponent<Image>()).ToArray();
        // With all scores 0 the fills are 0 and the last wedge is unturned.
        Assert.Equal(new[] { 0f, 0f, 0f }, wedges.Select(w => w.fillAmount));
        Assert.Equal(Quaternion.identity, wedges[2].transform.rotation);
        (GameManager.Instance.PlayerScore, GameManager.Instance.Team1Score, GameManager.Instance.Team2Score) = (1, 1, 2);
        EngineHost.Frame();
        Assert.Equal(new[] { 0.25f, 0.25f, 0.5f }, wedges.Select(w => w.fillAmount));
        Assert.Equal(Quaternion.Euler(0, 0, -90), wedges[1].transform.rotation);
        Assert.Equal(Quaternion.Euler(0, 0, -180), wedges[2].transform.rotation);
    }

    [Fact]
    public void JoystickMovesThePlayerAndStopsItAtTheBounds()
    {
        StartGame game = Game(false, PackTaken);
        // Full right input for 1 second puts the player between x 10 and 12. A further second
        // leaves x unchanged because the bound holds it, and 0.1 seconds of left input brings it
        // back under 10.
        Do("axis Horizontal 100", "wait 1");
        float x = game.MyPlayer.transform.position.x;
        Assert.InRange(x, 10f, 12f);
        Do("wait 1");
        Assert.Equal(x, game.MyPlayer.transform.position.x);
        Do("axis Horizontal -100", "wait 0.1");
        Assert.True(game.MyPlayer.transform.position.x < 10);
    }

    [Fact]
    public void CameraMoveShiftsTheBackgroundsByTheirDepth()
    {
        Game(false, PackTaken);
        // An input of 50 for 0.02 seconds moves the camera to x 1. The star and nebula layers
        // shift the other way by 0.02 and 0.04 of that move, compared to 4 decimals.
        Do("axis Horizontal 50", "wait 0.02");
        Assert.Equal(1, Camera.main.transform.position.x, 4);
        Assert.Equal(-0.02f, EngineHost.FindAny("Stars").transform.position.x, 4);
        Assert.Equal(-0.04f, EngineHost.FindAny("Nebula").transform.position.x, 4);
    }

    [Fact]
    public void DecorationsSpinAndScaleAndTheSpinStopsAndStartsAgain()
    {
        Game(false, PackTaken);
        Rotate360 spinner = EngineHost.FindAny("Spinner").GetComponent<Rotate360>();
        EngineHost.Run(0.5f);
        Assert.NotEqual(Quaternion.identity, spinner.transform.localRotation);
        // After half a second the pulse's scale must lie between 1.01 and 1.2.
        Assert.InRange(EngineHost.FindAny("Pulse").transform.localScale.x, 1.01f, 1.2f);
        // Stopping must put the spinner back at identity and starting must turn it again, checked
        // twice so that a restart also works after a second stop.
        for (int start = 0; start < 2; start++)
        {
            spinner.StopRotation();
            EngineHost.Run(0.5f);
            Assert.Equal(Quaternion.identity, spinner.transform.localRotation);
            spinner.StartRotation();
            EngineHost.Run(0.5f);
            Assert.NotEqual(Quaternion.identity, spinner.transform.localRotation);
        }
    }
}
