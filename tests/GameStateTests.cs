using System.Linq;
using UnityEngine;
using Xunit;

public class GameStateTests : SceneTest
{
    [Fact]
    public void CountdownTicksEachSecondFlickersBelowThirtyUnlessPausedAndStopsAtLevelEnd()
    {
        UIManager ui = Level.Build(29);
        ui.pauseGame = true;
        Run(0.1f);
        Assert.Equal("029", ui.TimeText.text);
        Run(1f);
        Assert.Equal("028", ui.TimeText.text);
        Assert.Equal(Color.white, ui.TimeText.color);
        ui.pauseGame = false;
        Run(1.6f);
        Assert.Equal("027", ui.TimeText.text);
        Assert.Equal(Color.red, ui.TimeText.color);
        ui.SetEndLevel(false);
        Run(2f);
        Assert.Equal("027", ui.TimeText.text);
    }

    [Fact]
    public void TimeOutKillsThePlayerOnceAndShowsTheDeathPanel()
    {
        UIManager ui = Level.Build(1);
        Run(3f);
        Assert.True(Game.Player.BehaviorState.IsDead);
        Assert.False(Game.Player.BehaviorState.CanJump);
        Assert.Equal(2, Game.Lifes);
        Assert.True(ui.UIPlayerDie.GetComponent<UIPlayerDie>().ButtonRetry.activeSelf);
    }

    [Fact]
    public void TimeOutOnABonusMapFreezesThePlayerAndShowsTheTimeOutPanel()
    {
        UIManager ui = Level.Build(1);
        ui.bonusMap = true;
        Run(3f);
        Assert.False(Game.Player.BehaviorState.IsDead);
        Assert.False(Game.Player.BehaviorState.CanMoveFreely);
        Assert.False(Game.Player.BehaviorState.CanJump);
        Assert.Equal(3, Game.Lifes);
        Assert.True(Shown(ui.UITimeOut));
        Assert.False(ui.UIPlayerDie.GetComponent<UIPlayerDie>().ButtonRetry.activeSelf);
    }

    [Fact]
    public void LevelStartRefillsLivesKeepsCheckpointsAndShowsTheVideoPropAtHalfScaleOn1600()
    {
        PlayerPrefs.SetInt("Coin", 9);
        Level.Build(300);
        Game.checkPoint = Game._checkCheckPoint = true;
        GlobalValue.VideoAppear = 1;
        Screen.width = 1600;
        Run(0.02f);
        Assert.Equal(3, PlayerPrefs.GetInt("Lifes", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin", -1));
        Assert.Equal(3, Game.Lifes);
        Assert.Equal(0, Game.Coin);
        Assert.True(Game.checkPoint && Game._checkCheckPoint);
        Transform video = GameObject.Find("VideoProp").transform.GetChild(0);
        Assert.True(video.gameObject.activeSelf);
        Assert.Equal(0.5f, video.localScale.x);
    }

    [Fact]
    public void MenuStartClearsCheckpointsAndKeepsLivesAndHidesTheVideoProp()
    {
        UIManager ui = Level.Build(300);
        ui.atMenu = true;
        Game.Lifes = 2;
        Game.checkPoint = Game._checkCheckPoint = true;
        Run(0.02f);
        Assert.False(Game.checkPoint || Game._checkCheckPoint);
        Assert.Equal(2, Game.Lifes);
        Assert.Equal(-1, PlayerPrefs.GetInt("Lifes", -1));
        Transform video = GameObject.Find("VideoProp").transform.GetChild(0);
        Assert.False(video.gameObject.activeSelf);
        Assert.Equal(1f, video.localScale.x);
    }

    [Fact]
    public void DeathPanelRetriesWhileLivesRemainAndQuitsToTheWorldMap()
    {
        UIManager ui = Level.Build(300);
        Run(0.02f);
        var die = ui.UIPlayerDie.GetComponent<UIPlayerDie>();
        Assert.False(die.imageTitle.enabled);
        ui.SetActiveUIPlayerDie(false);
        Assert.True(die.imageTitle.enabled && die.ButtonQuit.activeSelf);

        die.Retry();
        Assert.False(die.imageTitle.enabled || die.ButtonQuit.activeSelf);
        Assert.Same(die.ClickSound, AudioSource.Played.Last());
        Assert.Equal(Application.loadedLevel, Application.LevelAsked);
        Assert.True(Game.checkRetry);

        Application.LevelAsked = null;
        Game.checkRetry = false;
        Game.Lifes = 0;
        die.Retry();
        Assert.Null(Application.LevelAsked);
        Assert.True(Game.checkRetry);

        die.QuitMap();
        Assert.Equal("World map", Application.LevelAsked);
    }

    [Fact]
    public void LastLifeLostOffersMoreLivesInsteadOfTheDeathPanel()
    {
        UIManager ui = Level.Build(300);
        Run(0.02f);
        Game.Lifes = 1;
        Game.Player.EnemyKillPlayer();
        Assert.Equal(0, Game.Lifes);
        Assert.False(ui.UIPlayerDie.GetComponent<UIPlayerDie>().ButtonRetry.activeSelf);
        Assert.True(Shown(ui.UIGameOver));
    }
}
