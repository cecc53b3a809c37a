/*
 * Drives the menu scene built by SceneTest. Each test either writes PlayerPrefs values and reloads
 * the scene with Restart, so the menu's first frame reads them, or sends MenuManager and mag
 * commands through Run. It then checks panel positions, level button sprites, saved preferences
 * and whether the game scene has replaced the menu. M looks MenuManager up again on every use, so
 * it always finds whichever instance is in the scene at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class MenuTests : SceneTest
{
    public MenuTests() : base("menu") { }

    static MenuManager M { get { return GameObject.Find("MenuManager").GetComponent<MenuManager>(); } }

    /// <summary>
    /// Preferences are written before the reload and one frame is run after it, so the new
    /// MenuManager reads them during its first frame.
    /// </summary>
    static void Restart(params (string, int)[] prefs)
    {
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.LoadScene("menu");
        Host.Frame();
    }

    /// <summary>
    /// A frame is run first, so a scene load requested by the preceding command has a frame to take
    /// effect. Then the menu's manager must be gone and the game's controller present.
    /// </summary>
    static void AssertGameLoaded()
    {
        Host.Frame();
        Assert.Null(GameObject.Find("MenuManager"));
        Assert.NotNull(GameObject.Find("GameController"));
    }

    /// <summary>
    /// Index i is zero-based, so Button(0, ...) belongs to level 1, whose stars are saved under
    /// lvl1.
    /// </summary>
    static Transform Button(int i, string child) { return M.lvlButton[i].transform.FindChild(child); }

    static string Star(int i) { return Button(i, "Image").GetComponent<Image>().sprite.name; }

    [Fact]
    public void LevelMenuIsHiddenUnlessParamLevelOpensItOnce()
    {
        // Without param_level, the level menu waits two screen widths to the right and the main
        // menu sits at the origin. param_level 1 swaps them and is then reset to 0, so it opens
        // the level menu only once.
        Assert.Equal(new Vector2(Screen.width * 2, 0), M.LevelMenu.anchoredPosition);
        Assert.Equal(new Vector2(), M.MainMenu.anchoredPosition);
        Restart(("param_level", 1));
        Assert.Equal(new Vector2(), M.LevelMenu.anchoredPosition);
        Assert.Equal(new Vector2(Screen.width * 2, 0), M.MainMenu.anchoredPosition);
        Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
    }

    [Fact]
    public void ButtonsShowSavedStarsNextLevelAndLockedLevels()
    {
        // LevelEnded 3 makes level 4 (index 3) the next level, which shows star0 and its number.
        // Level 5 (index 4) is locked: its number is hidden and the button shows the blocked
        // sprite.
        Restart(("LevelEnded", 3), ("lvl1", 3), ("lvl2", 1), ("lvl3", 7));
        Assert.Equal("star3", Star(0));
        Assert.Equal("star1", Star(1));
        Assert.Null(Button(2, "Image").GetComponent<Image>().sprite); // no sprite for 7 stars
        Assert.Equal("star0", Star(3));
        Assert.Equal("star4", Star(4));
        Assert.False(Button(4, "Number").gameObject.activeSelf);
        Assert.Equal("blocked", M.lvlButton[4].GetComponent<Image>().sprite.name);
        Assert.True(Button(3, "Number").gameObject.activeSelf);
    }

    [Fact]
    public void LoadLevelStartsOnlyUnlockedLevelsWithinLevelMax()
    {
        // LevelEnded 1 opens levels up to 2. Level 2 is refused while LevelMax is 1, and level 3
        // stays locked even with LevelMax 5, so no LevelCurrent is saved and the loading text
        // stays off.
        Restart(("LevelEnded", 1), ("Score", 40));
        M.playerInfo.LevelMax = 1;
        Run("MenuManager LoadLevel 2");
        M.playerInfo.LevelMax = 5;
        Run("MenuManager LoadLevel 3");
        Assert.False(PlayerPrefs.HasKey("LevelCurrent"));
        Assert.False(M.textLoading.GetComponent<Text>().enabled);
        Run("MenuManager LoadLevel 2");
        Assert.True(M.textLoading.GetComponent<Text>().enabled);
        // The accepted load saves the level, writes LevelEnded and Score back as given, and writes
        // GAMEMODE 0. The -1 default would mean the key was never written.
        Assert.Equal((2, 1, 40, 0), (PlayerPrefs.GetInt("LevelCurrent"), PlayerPrefs.GetInt("LevelEnded"),
            PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("GAMEMODE", -1)));
        AssertGameLoaded();
    }

    [Fact]
    public void SurvivalIsLevelTenOfTheGameScene()
    {
        Run("MenuManager LoadSurvival");
        Assert.Equal(10, PlayerPrefs.GetInt("LevelCurrent"));
        AssertGameLoaded();
    }

    [Fact]
    public void GameModeIsSavedWithTheNextSaveAndUrlOpens()
    {
        // SetGameMode only keeps the mode until LoadLevel saves it. OpenGameURL's address shows up
        // in the captured console output.
        Run("MenuManager SetGameMode 2", "MenuManager OpenGameURL https://example.com/x");
        Assert.False(PlayerPrefs.HasKey("GAMEMODE"));
        Assert.Contains("https://example.com/x", Output.ToString());
        Run("MenuManager LoadLevel 1");
        Assert.Equal(2, PlayerPrefs.GetInt("GAMEMODE"));
    }

    [Fact]
    public void CharacterChoiceStepsStaysInRangeAndDressesThePlayer()
    {
        // The first step leaves the choice at 0 and the next four end at 1. That choice is saved
        // as playernum and is the only player model left active; in the game scene
        // PlayerController then shows mesh 1 with material 1.
        var m = GameObject.Find("mag").GetComponent<mag>();
        Run("mag change 1");
        Assert.Equal(0, m.selected);
        Run("mag change -1", "mag change -1", "mag change -1", "mag change 1");
        Assert.Equal(1, m.selected);
        Assert.Equal(1, PlayerPrefs.GetInt("playernum"));
        Assert.True(m.players[1].activeSelf);
        Assert.False(m.players[0].activeSelf || m.players[2].activeSelf);
        Host.LoadScene("game");
        Host.Frame();
        var pc = GameObject.Find("FPSController").GetComponent<PlayerController>();
        Assert.True(pc.meshs[1].activeSelf);
        Assert.Same(pc.Materials[1], pc.meshs[1].GetComponent<SkinnedMeshRenderer>().sharedMaterial);
    }
}
