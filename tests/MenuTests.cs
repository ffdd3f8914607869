/*
 * Checks the scene changes and dialogs behind the main menu, the quit dialog and the world map,
 * reading the requested scene, the quit flag, the last played sound and the asked store item back
 * from Application, AudioSource and StoreInventory.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuOpensTheMapOrAsksBeforeQuitting()
    {
        UIManager ui = Level.Build(300);
        ui.atWorldMap = ui.atMenu = true;
        Run(0.02f);
        var menu = ui.UIMenu.GetComponent<UIMenu>();
        menu.Map = "World map";
        // PlayGame loads the scene named in Map, while QuitGame opens the quit dialog instead of
        // quitting.
        menu.PlayGame();
        Assert.Equal("World map", Application.LevelAsked);
        menu.QuitGame();
        Run(0.02f);
        Assert.True(ui.UIQuitGame.GetComponent<UIQuitGame>().ButtonOK.activeSelf);
        Assert.False(Application.QuitAsked);
    }

    [Fact]
    public void QuitDialogShowsOnTheNextFrameAndQuitsOrCloses()
    {
        UIManager ui = Level.Build(300);
        Run(0.02f);
        var quit = ui.UIQuitGame.GetComponent<UIQuitGame>();
        Assert.False(quit.ButtonOK.activeSelf || quit.WhiteImage.enabled);
        // The dialog shows its button, text and white image only on the next frame.
        quit.SetActiveUI(true);
        Assert.False(quit.ButtonOK.activeSelf);
        Run(0.02f);
        Assert.True(quit.ButtonOK.activeSelf && quit.TextQuit.activeSelf && quit.WhiteImage.enabled);
        quit.UIButtonKO();
        Run(0.02f);
        Assert.False(quit.ButtonOK.activeSelf || quit.TextQuit.activeSelf || quit.WhiteImage.enabled);
        Assert.False(Application.QuitAsked);
        // Only OK quits, and ClickSound is the last sound played.
        quit.UIButtonOK();
        Assert.True(Application.QuitAsked);
        Assert.Same(quit.ClickSound, AudioSource.Played.Last());
    }

    [Fact]
    public void WorldMapPlaysResetsProgressAndOpensItsScenes()
    {
        UIManager ui = Level.Build(300);
        ui.atWorldMap = true;
        Run(0.02f);
        var marker = new GameObject("Point").AddComponent<WordMap>();
        marker.levelNames = new[] { "Level 1", "Level 2" };
        marker.pointPositions = new[] { new Vector3(-3f, 1f, 0f), new Vector3(2f, 1f, 0f) };
        marker.transform.position = marker.pointPositions[1];
        var map = new GameObject("UIMap").AddComponent<UIMap>();
        map.Point = marker.gameObject;
        map.backToMenu = "Main Menu";

        // PointPlaying 1 selects the second level name.
        PlayerPrefs.SetInt("PointPlaying", 1);
        map.PressPlay();
        Assert.Equal("Level 2", Application.LevelAsked);
        map.BackToMenu();
        Assert.Equal("Main Menu", Application.LevelAsked);

        foreach (string key in new[] { "NumberUnlock", "StatusPlayer", "DaCai", "Tutorial0", "Tutorial10", "Lifes" })
            PlayerPrefs.SetInt(key, 5);
        Game.Points = 40;
        // CaiGiDo resets progress: with a -1 default, each key must be written as 0, including
        // PointPlaying and Tutorial1 to Tutorial9, which were not set to 5 here. It also leaves
        // one level unlocked, moves the marker to the first point and reloads the current scene.
        map.CaiGiDo();
        Assert.Equal(1, PlayerPrefs.GetInt("NumberUnlock"));
        Assert.All(new[] { "StatusPlayer", "PointPlaying", "DaCai" }.Concat(Enumerable.Range(0, 11).Select(i => "Tutorial" + i)),
            key => Assert.Equal(0, PlayerPrefs.GetInt(key, -1)));
        Assert.Equal(5, Game.Lifes);
        Assert.Equal(0, Game.Points);
        Assert.Equal(-3f, marker.transform.position.x);
        Assert.Equal(Application.loadedLevel, Application.LevelAsked);

        map.Setting();
        Assert.True(Shown(ui.UISetting));
        map.PressButtonShop();
        Assert.Equal("Shop Menu", Application.LevelAsked);
        // The ads button asks the store for the no_ads item.
        map.PressButtonAds();
        Assert.Equal("no_ads", StoreInventory.LastItemAsked);
    }
}
