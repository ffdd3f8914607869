/*
 * Builds a 300-second level and runs one frame, then drives UIManager's setters and checks what
 * they write into texts, panels, the progress bar, the fade image and the tutorial. In several
 * places the HUD shows values read from GameManager rather than the argument passed in, so tests
 * set Game fields first. Panels are checked through their first child with Shown, and side panels
 * through activeSelf.
 */
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
    /// <summary>
    /// Runs one 0.02 s frame after building so the manager's start-up code has set its texts and
    /// panels before a test touches them.
    /// </summary>
    static UIManager StartLevel()
    {
        UIManager ui = Level.Build(300);
        Run(0.02f);
        return ui;
    }

    [Fact]
    public void TextsShowTheGameState()
    {
        UIManager ui = StartLevel();
        Game.Points = 1234;
        Game.Coin = 7;
        Game.KeyItem = 2;
        ui.SetLevelName("Bonus 03");
        // The name is rewritten: one starting with Bonus has that word replaced and gets the label
        // prefix, while 1-2 below only gets the prefix.
        Assert.Equal("关卡 : 奖励 03", ui.LevelText.text);
        ui.SetLevelName("1-2");
        Assert.Equal("关卡 : 1-2", ui.LevelText.text);
        // The shown count comes from Game, not from the argument: 9 is passed but 3 is shown, with
        // a leading space that Refresh leaves out below.
        ui.SetLifes(9);
        Assert.Equal(" x 3", ui.LifesText.text);
        // Coins are padded to at least two digits, so 7 shows as 07 while 123 later shows in full;
        // the key text has no space after x.
        ui.SetCoin(0);
        Assert.Equal("x 07", ui.CoinText.text);
        ui.SetTextKey(0);
        Assert.Equal("x02", ui.textKey.text);
        // Points are zero-padded to eight digits: 1234 becomes 00001234.
        ui.RefreshPoints();
        Assert.Equal("分数 : 00001234", ui.PointsText.text);
        Game.Coin = 123;
        // Refresh redraws every text from Game at once; TimeText shows the 300 passed to
        // Level.Build.
        ui.Refresh();
        Assert.Equal("x 123", ui.CoinText.text);
        Assert.Equal("x 3", ui.LifesText.text);
        Assert.Equal("300", ui.TimeText.text);
        // Hiding the HUD disables the text components rather than deactivating their objects.
        ui.SetHBUIActive(false);
        Assert.False(ui.LevelText.enabled || ui.LifesText.enabled || ui.CoinText.enabled || ui.PointsText.enabled || ui.TimeText.enabled);
        ui.SetTimeSplash(false);
        Assert.False(ui.TimeSplash.activeSelf);
    }

    [Fact]
    public void ProgressBarFollowsThePlayerAndPlacesDiamonds()
    {
        UIManager ui = StartLevel();
        Transform player = Game.Player.transform;
        RectTransform head = ui.HeadWhite1.rectTransform;
        float start = head.localPosition.x;
        player.position = new Vector3(12f, 0f, 0f);
        Run(0.02f);
        // The track is 135.5 UI units for 100 world units, counted from x 2: moving to x 12 is 10
        // units of progress, so the head moves 13.55 to the right.
        Assert.Equal(start + 10f / 100f * 135.5f, head.localPosition.x, 3);
        player.position = new Vector3(1f, 0f, 0f);
        Run(0.02f);
        // A player behind the start leaves the head at its left end.
        Assert.Equal(start, head.localPosition.x);
        player.position = new Vector3(101f, 0f, 0f);
        Run(0.02f);
        // At x 101, 99 units of progress would be 134.1, but the head stops at 39.5, the track's
        // right end.
        Assert.Equal(39.5f, head.localPosition.x);

        ui.UIDiamond3.transform.localPosition = new Vector3(0f, 4f, 0f);
        ui.SetPosDiamond(1, new Vector3(50f, 0f, 0f));
        ui.SetPosDiamond(3, new Vector3(50f, 0f, 0f));
        // Each diamond has its own left offset plus 1.355 per world unit: x 50 gives -39.5 + 67.75
        // = 28.25 for diamond 1 and -39 + 67.75 = 28.75 for diamond 3, whose y of 4 is kept.
        Assert.Equal(-39.5f + 50f * 135.5f / 100f, ui.UIDiamond1.GetComponent<RectTransform>().localPosition.x, 3);
        Assert.Equal(-39f + 50f * 135.5f / 100f, ui.UIDiamond3.GetComponent<RectTransform>().localPosition.x, 3);
        Assert.Equal(4f, ui.UIDiamond3.transform.localPosition.y);
        ui.SetUIDiamond(3);
        Run(0.02f);
        Assert.True(ui.UIDiamond3.GetComponent<UIDiamon>().imageDiamond.enabled);
        Assert.False(ui.UIDiamond1.GetComponent<UIDiamon>().imageDiamond.enabled);

        // Without the StartLevel reference the per-frame update no longer moves the head, so it
        // stays at 39.5.
        ui.StartLevel = null;
        player.position = new Vector3(12f, 0f, 0f);
        Run(0.02f);
        Assert.Equal(39.5f, head.localPosition.x);
    }

    [Fact]
    public void StageClearShowsItsPanelMutesTheMusicAndAsksForOneAd()
    {
        GlobalValue.VideoAppear = 1;
        UIManager ui = StartLevel();
        Game._checkCheckPoint = true;
        // One call shows the panel, mutes the background music, hides both side panels, clears the
        // checkpoint flag, hides the video prop's first child and makes exactly one ad request.
        ui.SetActiveStageClear(true);
        Assert.True(Shown(ui.mStageClear));
        Assert.True(LevelManager.Instance.SoundBackGround.mute);
        Assert.False(ui.LeftPanel.activeSelf || ui.RightPanel.activeSelf);
        Assert.False(Game._checkCheckPoint);
        Assert.False(GameObject.Find("VideoProp").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, Camera.main.GetComponent<Service>().AdsRequested);
    }

    [Fact]
    public void PanelsShowOnRequest()
    {
        UIManager ui = StartLevel();
        Assert.False(ui.UIHeart.activeSelf);
        ui.SetActiveUIHeart(true);
        Assert.True(ui.UIHeart.activeSelf);
        ui.SetHealth(0.25f);
        Assert.Equal(0.25f, ui.BackGroundHealth.GetComponent<UIHeart>().bar.fillAmount);
        ui.SetActiveUIButtonPause(false);
        Assert.False(ui.ButtonPause.activeSelf);
        ui.SetActiveUISetting(true);
        ui.SetActiveUIQuitGamePlay(true);
        ui.SetActiveUITimeOut(true);
        ui.SetActiveUIUpdateLevel(true);
        ui.SetActiveUIBuyKey(true);
        Assert.All(new[] { ui.UISetting, ui.UIQuitGamePlay, ui.UITimeOut, ui.UIUpdateLevel, ui.UIBuyKey }, panel => Assert.True(Shown(panel)));
        ui.SetActiveUIBuyKey(false);
        Assert.False(Shown(ui.UIBuyKey));
        ui.SetActiveUIQuitGame(true);
        Run(0.02f);
        Assert.True(ui.UIQuitGame.GetComponent<UIQuitGame>().ButtonOK.activeSelf);

        // At the menu the game-over call shows nothing and leaves the side panels on.
        ui.atMenu = true;
        ui.SetActiveUIGameOver(true);
        Assert.False(Shown(ui.UIGameOver));
        Assert.True(ui.LeftPanel.activeSelf);
        ui.atMenu = false;
        ui.SetActiveUIGameOver(true);
        Assert.True(Shown(ui.UIGameOver));
        Assert.False(ui.LeftPanel.activeSelf || ui.RightPanel.activeSelf);
    }

    [Fact]
    public void OutOfLivesOffersFiveLivesOnlyWithTheVideoAndAsksForAnAdEitherWay()
    {
        UIManager ui = StartLevel();
        Service ads = Camera.main.GetComponent<Service>();
        // With VideoAppear reset to 0 by SceneTest there is no video offer, so the call falls back
        // to the game-over panel and still asks for an ad.
        ui.SetActiveUIBuy5Lifes(true);
        Assert.True(Shown(ui.UIGameOver));
        Assert.False(Shown(ui.UIBuy5Lifes));
        Assert.Equal(1, ads.AdsRequested);

        GlobalValue.VideoAppear = 1;
        // In the shop nothing is shown; a count of 2 after three calls means only one of the two
        // later calls asked for an ad.
        ui.atShop = true;
        ui.SetActiveUIBuy5Lifes(true);
        Assert.False(Shown(ui.UIBuy5Lifes));
        ui.atShop = false;
        ui.SetActiveUIBuy5Lifes(true);
        Assert.True(Shown(ui.UIBuy5Lifes));
        Assert.Equal(2, ads.AdsRequested);
    }

    [Fact]
    public void BlackImageFadesInAndOutOnceAtATime()
    {
        UIManager ui = StartLevel();
        ui.BlackImage.enabled = false;
        ui.SetActiveUIBlackImage(true);
        Assert.True(ui.BlackImage.enabled);
        Run(0.5f);
        float halfway = ui.BlackImage.color.a;
        Assert.InRange(halfway, 0.3f, 0.7f);
        // A second fade-in request while one is running does not restart it: 1.1 s after the first
        // call alpha has reached 1, which a restart 0.6 s earlier could not.
        ui.SetActiveUIBlackImage(true);
        Run(0.6f);
        Assert.Equal(1f, ui.BlackImage.color.a);
        ui.SetActiveUIBlackImage(false);
        Run(1.1f);
        Assert.Equal(0f, ui.BlackImage.color.a);
    }

    [Fact]
    public void EachSceneShowsItsOwnPanels()
    {
        UIManager ui = Level.Build(300);
        // Scene flags are set before the first frame because the start-up code reads them to
        // choose which panels are active.
        ui.atShop = true;
        Run(0.02f);
        Assert.True(ui.UIShop.activeSelf);
        Assert.All(new[] { ui.LeftPanel, ui.RightPanel, ui.RightUpPanel, ui.LeftUpPanel, ui.WorldMapPanel, ui.UIMenu }, panel => Assert.False(panel.activeSelf));

        Host.Clear();
        ui = Level.Build(300);
        ui.atWorldMap = true;
        Run(0.02f);
        Assert.False(ui.UIShop.activeSelf || ui.UIMenu.activeSelf || ui.LeftPanel.activeSelf);
        Assert.True(ui.WorldMapPanel.activeSelf && ui.LeftUpPanel.activeSelf);
        ui.atMenu = true;
        ui.SetWorldMapUI(true);
        Assert.True(ui.UIMenu.activeSelf);
        Assert.False(ui.WorldMapPanel.activeSelf || ui.LeftUpPanel.activeSelf);
        ui.SetWorldMapUI(false);
        Assert.All(new[] { ui.LeftPanel, ui.RightPanel, ui.RightUpPanel, ui.LeftUpPanel }, panel => Assert.True(panel.activeSelf));
        Assert.False(ui.WorldMapPanel.activeSelf || ui.UIMenu.activeSelf);
    }

    [Fact]
    public void TutorialPausesTheGameAndShowsItsPage()
    {
        UIManager ui = StartLevel();
        var tutorial = ui.UITutorial.GetComponent<UITutorial>();
        // Even with false, the call activates the tutorial object, shows its page and sets
        // pauseGame.
        ui.UITutorial.SetActive(false);
        ui.SetActiveUITutorial(false);
        Assert.True(ui.pauseGame && ui.UITutorial.activeSelf && tutorial.Tutorial.activeSelf);
        Assert.False(ui.LeftPanel.activeSelf || ui.RightPanel.activeSelf);
        ui.SetHelpUITutorial(true);
        Assert.True(tutorial.HelpTutorial.activeSelf);
        ui.SetSpriteTutorial(1);
        Assert.True(tutorial.SpriteTutorial[1].activeSelf);
        Assert.False(tutorial.SpriteTutorial[0].activeSelf);
        // Turning the tutorial off restores the side panels in play but not on the world map.
        ui.TurnOnOffTutorial(true);
        Assert.True(ui.LeftPanel.activeSelf && ui.RightPanel.activeSelf);
        ui.atWorldMap = true;
        ui.TurnOnOffTutorial(true);
        Assert.False(ui.LeftPanel.activeSelf || ui.RightPanel.activeSelf);
    }
}
