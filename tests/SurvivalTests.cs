/*
 * Plays the game scene by sending GameController, Creator and FPSController commands, keys and
 * waits through Run, and by moving the player through Root's position. Each test then checks
 * inventories, the loot journal, saved PlayerPrefs, scores, stats and which objects or buttons are
 * shown. SceneTest seeds UnityEngine.Random with 1 before the scene is built, so draws from it
 * repeat between runs. Restart saves items before reloading, so the next scene's start reads them
 * back.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;
using static ItemType;

// The game scene's survival jobs, from the start.
public class SurvivalTests : SceneTest
{
    string Out { get { return Output.ToString(); } }
    static Inventory Bp { get { return InventoryBackpack.Instance; } }
    /// <summary>
    /// Gives -1 when the backpack has no entry for the type, which tells a missing item apart from
    /// an entry whose count has dropped to 0.
    /// </summary>
    static int Held(ItemType t) { return Bp.itemsDictionary.ContainsKey(t) ? Bp.itemsDictionary[t].count : -1; }
    static string Journal { get { return Gc.lootJournal.text.text; } }
    static Transform Root { get { return GameObject.Find("AnimatedCharacterTopDownCubeIslandSurvival").transform; } }

    // Commands on GameController; waits and keys as they are.
    static void G(params string[] c) { Run(c.Select(x => x.StartsWith("wait") || x.StartsWith("key") ? x : "GameController " + x).ToArray()); }
    /// <summary>
    /// Closes the intro first; called with no commands, it does only that.
    /// </summary>
    static void Play(params string[] c) { G("SwitchIntro false"); G(c); }
    /// <summary>
    /// Sends one LootTheItem command per name, whatever the player is standing near.
    /// </summary>
    static void Loot(params string[] items) { foreach (string i in items) G("LootTheItem " + i); }
    /// <summary>
    /// Puts the root at height 1 above (x, z) and runs the host for 0.1 s, so the scene's per-frame
    /// checks see the player there.
    /// </summary>
    static void Go(float x, float z) { Root.position = new Vector3(x, 1, z); Host.Run(0.1f); }
    /// <summary>
    /// Counts journal lines that match the bridge hint exactly, so each repeated hint counts as one
    /// more.
    /// </summary>
    static int Hints() { return Journal.Split('\n').Count(l => l == "I need to create bridge to go further"); }
    static void Restart() { Gc.SaveAllItems(); Host.LoadScene("game"); Host.Frame(); }

    [Fact]
    public void FirstRunShowsIntroAndTutorOnceWithQuestPointsHidden()
    {
        // On a first start only fists are equipped, and closing the intro and opening the tutor
        // shows the tutor at time scale 0.
        Assert.True(Gc.intro.activeSelf);
        Assert.Equal(Fists, InventoryEquipped.Instance.itemsDictionary.Keys.Single());
        Play("OpenTutor");
        Assert.Equal((false, true, 0f), (Gc.intro.activeSelf, Gc.tutor.activeSelf, Time.timeScale));
        Gc.tutor.SetActive(false);
        // Once the tutor is closed by hand, a second OpenTutor neither shows it nor keeps time
        // stopped.
        G("OpenTutor");
        Assert.Equal((false, 1f), (Gc.tutor.activeSelf, Time.timeScale));
        Assert.All(Gc.questpoints, q => Assert.True(q.GetComponent<BoxCollider>().enabled && !q.GetComponent<MeshRenderer>().enabled));
    }

    [Fact]
    public void SavedGameIsRestoredByTheNextStart()
    {
        // AddItems and key P together give the 1,000,000 points and the YBody and Nail counts. 80
        // XP reaches level 2, with 150 as the next threshold.
        Play("AddItems", "PlayerXPAdd 80", "key P", "wait 0.04");
        Gc.Day = 4;
        PlayerPrefs.SetInt("bridge1", 1);
        PlayerPrefs.SetInt("Mapa2", 1);
        Go(5, 7);
        Restart();
        Assert.False(Gc.intro.activeSelf);
        Assert.Equal((1000000, 80, 2, 4, 150), (Gc.scores, Gc.playerXP, Gc.playerLVL, Gc.Day, Gc.playerXPtogetLVL));
        Assert.Equal((2, 1), (Held(YBody), Held(Nail)));
        // Height 3 is expected although Go set 1; x and z are the saved ones.
        Assert.True(Vector3.Distance(new Vector3(5, 3, 7), Root.position) < 0.01f);
        Assert.Equal(new[] { true, false, true }, Gc.PMapa.Select(m => m.activeSelf));
        // bridge1 set to 1 gives the second bridge a working collider and the built material,
        // while the first bridge stays unbuilt.
        Assert.Equal(new[] { false, true }, Gc.bridges.Select(b => b.GetComponent<MeshCollider>().enabled));
        Assert.Equal("BridgeBuilt", Gc.bridges[1].GetComponent<MeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void LootGoesToBackpackWaterStaysTreasurePaysAndNothingInRangeHidesTheButton()
    {
        Play();
        // The wood at (4, 0) goes to both the backpack and the hot panel, labels the backpack row,
        // logs the pickup and removes Wood1 within the 0.04 s wait.
        Go(4, 0);
        Assert.True(Gc.btnLoot.activeSelf);
        G("LootTheItem", "wait 0.04");
        Assert.Equal(1, Held(Wood));
        Assert.Equal(1, InventoryHotPanel.Instance.itemsDictionary[Wood].count);
        Assert.Equal("Wood 1", Bp.transform.FindChild("Wood").GetComponent<UnityEngine.UI.Text>().text);
        Assert.EndsWith("You picked up a Wood", Journal);
        Assert.True(GameObject.Find("Wood1") == null);
        // Water at (8, 4) is taken but its object stays, and the treasure at (-8, 4) pays 250
        // points.
        Go(8, 4);
        G("LootTheItem", "wait 0.04");
        Assert.Equal(1, Held(Water));
        Assert.True(GameObject.Find("Water1") != null);
        Go(-8, 4);
        G("LootTheItem");
        Assert.Equal(250, Gc.scores);
        // At (20, 0) nothing is in reach, so looting hides the button even though the test forced
        // it on.
        Go(20, 0);
        Gc.btnLoot.SetActive(true);
        G("LootTheItem");
        Assert.False(Gc.btnLoot.activeSelf);
    }

    [Fact]
    public void FishIsTakenOnlySomeTriesAndTheSpotStays()
    {
        Play();
        Go(8, -4);
        // Twenty tries must give between 1 and 9 fish, so at least one try fails, and the spot is
        // still there afterwards.
        for (int i = 0; i < 20; i++) G("LootTheItem");
        Host.Frame();
        Assert.InRange(Held(Fish), 1, 9);
        Assert.True(GameObject.Find("Fish1") != null);
    }

    [Fact]
    public void FullBackpackRefusesLootAndCraftCookAndPickUpSpendNothing()
    {
        Play();
        // With InventoryMaxSize 3, and fists, wood and meat already in the backpack, crafting is
        // refused with "Can`t loot" and nothing is spent: Wood stays 2 and Meat 1.
        Loot("Wood", "Wood", "Meat");
        Gc.playerData.InventoryMaxSize = 3;
        G("CraftItem Campfire");
        Assert.Equal((-1, 2, 1), (Held(Campfire), Held(Wood), Held(Meat)));
        Assert.EndsWith("Can`t loot", Journal);
        // Cooking is refused too: no FriedMeat, Meat still 1 and no fry sound printed.
        G("Cook");
        Assert.Equal((1, -1), (Held(Meat), Held(FriedMeat)));
        Assert.DoesNotContain("sndFry", Out);
        // The stone at (-4, 0) stays in the scene, and two loots of the treasure still pay 250
        // only once.
        Go(-4, 0);
        G("LootTheItem", "wait 0.04");
        Assert.True(GameObject.Find("Stone1") != null);
        Go(-8, 4);
        G("LootTheItem", "LootTheItem");
        Assert.Equal(250, Gc.scores);
    }

    [Fact]
    public void ChestOpensTheBoxAndPootWritesItsContentsBack()
    {
        Play();
        Loot("Rope");
        // Opening the chest at (-8, -4) stops time and shows the box panel with 5 nails, and
        // InventoryBackpackBox lists the rope held.
        Go(-8, -4);
        G("LootTheItem");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Gc.boxpanel.activeSelf);
        Assert.Equal(5, Box_pack.Instance.itemsDictionary[Nail].count);
        Assert.Equal(1, InventoryBackpackBox.Instance.itemsDictionary[Rope].count);
        Box_pack.Instance.UpdateItemCount(Nail, 3); // two taken
        // poot2backpack writes both lists back into the box's loot as type-and-count pairs and
        // empties both panels.
        G("poot2backpack");
        Assert.Equal(new[] { "Rope2", "Nail3" }, Box_pack.Instance.loot.whatToLoot.Select(i => i.type.ToString() + i.count));
        Assert.Empty(Box_pack.Instance.itemsDictionary);
        Assert.Empty(InventoryBackpackBox.Instance.itemsDictionary);
    }

    [Fact]
    public void CraftSpendsIngredientsAndRecipesShowWhatIsHeld()
    {
        Play();
        GameObject[] buttons = RecipesWindow.Instance.buttons;
        Assert.False(buttons[0].activeSelf);
        Loot("Wood", "Wood", "Stone", "Stone");
        // With 2 wood and 2 stone only the first recipe is available. The details read
        // held/needed, so the campfire needs 2 wood and 1 stone.
        Assert.Equal(new[] { true, false }, buttons.Take(2).Select(b => b.activeSelf));
        Assert.Equal("Wood 2/2\nStone 2/1", RecipeDetails.Instance.text.text);
        G("CraftItem Campfire");
        // Crafting spends 2 wood and 1 stone (2-2=0, 2-1=1). With no wood left, the recipe button
        // hides again.
        Assert.Equal((1, 0, 1), (Held(Campfire), Held(Wood), Held(Stone)));
        Assert.False(buttons[0].activeSelf);
    }

    [Fact]
    public void CookNeedsCanCookAndMeatHeld()
    {
        Play();
        Loot("Meat", "Meat");
        Gc.inventorypanel.SetActive(true);
        // Two cooks turn both meats into fried meat, close the open inventory and print the fry
        // sound. A third cook, with no meat left, changes nothing.
        G("Cook", "Cook");
        Assert.Equal((0, 2), (Held(Meat), Held(FriedMeat)));
        Assert.False(Gc.inventorypanel.activeSelf);
        Assert.Contains("Sound: sndFry", Out);
        G("Cook");
        Assert.Equal((0, 2), (Held(Meat), Held(FriedMeat)));
        Loot("Meat");
        // With canCook false, held meat is not cooked.
        Gc.canCook = false;
        G("Cook");
        Assert.Equal((1, 2), (Held(Meat), Held(FriedMeat)));
    }

    [Fact]
    public void EatChangesStatsByTheFoodsValues()
    {
        PlayerData pd = Gc.playerData;
        pd.healthCurrent = pd.energyCurrent = pd.fulnessCurrent = pd.waterCurrent = 50;
        Loot("Banana");
        G("Eat Banana", "Eat Banana", "AddEnergy 7");
        // From 50 each, the two bananas and AddEnergy 7 give health +2, energy +12, fullness +15
        // and water +2, and leave no banana.
        Assert.Equal((52f, 62f, 65f, 52f), (pd.healthCurrent, pd.energyCurrent, pd.fulnessCurrent, pd.waterCurrent));
        Assert.Equal(0, Held(Banana));
    }

    [Fact]
    public void WornClothesRaiseMaximaAndComeBackOnLoad()
    {
        Play();
        Loot("YHat", "YHat");
        // Wearing a second hat of the same type neither stacks the bonus nor takes that hat:
        // health max is 105, warm max 110 and one hat stays held. The worn hat comes back after
        // Restart.
        G("Wear YHat", "Wear YHat");
        Assert.Equal((YHat, "YHat"), (Gc.Head.Type, Gc.Head.SlotImage.sprite.name));
        Assert.Equal((105f, 110f, 1), (Gc.playerData.healthMax, Gc.playerData.warmMax, Held(YHat)));
        Restart();
        Assert.Equal((YHat, 105f), (Gc.Head.Type, Gc.playerData.healthMax));
    }

    [Fact]
    public void EquipMakesTheWeaponCurrent()
    {
        Play();
        Loot("Pistol");
        // The pistol replaces fists as the only equipped item, and of the 12 weapon objects only
        // number 7 stays active.
        G("Equip Pistol");
        Assert.Equal(Pistol, InventoryEquipped.Instance.itemsDictionary.Keys.Single());
        Assert.Equal(7, Gc.weaponController.currentWeaponId);
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 12).Where(i => Gc.weaponController.weapons[i].gameObject.activeSelf));
    }

    [Fact]
    public void PlaceConsumesCancelDestroysAndNoGroundDoesNothing()
    {
        // UseItem takes the item type's number, not its name.
        string use = "UseItem " + (int)BTorch;
        Play();
        Loot("BTorch", "BTorch");
        // After the wait, the preview torch sits at the Creator point and the create button is at
        // full scale. Place spends one torch and hides the cancel button by scaling it to zero.
        G(use, "wait 0.04");
        GameObject torch = Gc.creator.obj;
        Assert.Equal(GameObject.Find("Creator").transform.position, torch.transform.position);
        Assert.Equal(Vector3.one, Gc.btnCreator.transform.localScale);
        Run("Creator Place");
        Assert.Equal((1, Vector3.zero), (Held(BTorch), Gc.btnCancel.transform.localScale));
        G(use, "wait 0.04");
        torch = Gc.creator.obj;
        // Cancel destroys the preview within the wait. At x = -60, set without running a frame,
        // there is no ground, so nothing is made and the create button is scaled to zero.
        Run("Creator Cancel", "wait 0.04");
        Assert.True(torch == null);
        Root.position = new Vector3(-60, 1, 0);
        G(use);
        Assert.True(Gc.creator.obj == null);
        Assert.Equal(Vector3.zero, Gc.btnCreator.transform.localScale);
    }

    [Fact]
    public void BridgeHintEveryFiveSecondsAndBuild()
    {
        Play();
        // The first visit to (-17, 10) logs one hint and, with no bridge item held, shows no build
        // button. After 5 s, a second visit logs another hint.
        Go(-14, 10);
        Go(-17, 10);
        Go(-14, 10);
        Assert.Equal(1, Hints());
        Assert.False(Gc.buttonbuildbridge.activeSelf);
        Run("wait 5");
        Go(-17, 10);
        Go(-14, 10);
        Assert.Equal(2, Hints());
        // Once a bridge item is held, the build button shows at the spot and hides again at (0,
        // 0).
        Loot("bridge");
        Go(-17, 10);
        Assert.True(Gc.buttonbuildbridge.activeSelf);
        Go(0, 0);
        Assert.False(Gc.buttonbuildbridge.activeSelf);
        Go(-17, 10);
        // Building uses the bridge item, switches the first bridge to the built material with its
        // collider on, and saves bridge0 as 1. At (-17, 25) afterwards, no build button shows.
        G("BtnBuild");
        Assert.Equal("BridgeBuilt", Gc.bridges[0].GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.True(Gc.bridges[0].GetComponent<MeshCollider>().enabled);
        Assert.Equal((0, 1), (Held(bridge), PlayerPrefs.GetInt("bridge0")));
        Go(0, 0);
        Go(-17, 25);
        Assert.False(Gc.buttonbuildbridge.activeSelf);
    }

    [Fact]
    public void SleepMovesToMorningOfTheNextDayAndSaves()
    {
        Play();
        // The spot at (-12, -12) sleeps to day 2, saves that day, shows the sleeping text and sets
        // the clock to about 60, a little over after Go's 0.1 s. Both the sleeping text and the
        // save are off again within 4 s.
        Go(-12, -12);
        Assert.True(Gc.textSleeping.activeSelf && Gc.save.enabled);
        Assert.Equal((2, 2), (Gc.Day, PlayerPrefs.GetInt("Day")));
        Assert.InRange(Gc.daynight.time, 60f, 60.2f);
        Run("wait 4");
        Assert.False(Gc.textSleeping.activeSelf || Gc.save.enabled);
        // BtnSleep moves on one day as well.
        G("BtnSleep");
        Assert.Equal(3, Gc.Day);
    }

    [Fact]
    public void XPPastTheThresholdRaisesOneLevel()
    {
        // The threshold is 75, and reaching it counts. 74 stays at level 1 with no ad; one more
        // raises level 2, sets 150 as the next threshold with 75 as the previous one, requests an
        // ad and logs GetXP=level2.
        G("PlayerXPAdd 74");
        Assert.Equal((74, 1), (Gc.playerXP, Gc.playerLVL));
        Assert.DoesNotContain("Ad requested", Out);
        G("PlayerXPAdd 1");
        Assert.Equal((2, 150, 75), (Gc.playerLVL, Gc.playerXPtogetLVL, Gc.playerXPtogetLVLprev));
        Assert.Contains("Ad requested", Out);
        Assert.Contains("GetXP=level2", Out);
    }

    [Fact]
    public void DeathCostsANewLife()
    {
        Play();
        // With 650 points the lose screen asks 1100 for a new life, so the first NewLife is
        // refused and time stays stopped. With 1200 it costs 1100, leaving 100 points, full 100
        // health and time running.
        Gc.scores = 650;
        Run("FPSController GetHit 200");
        Assert.True(Gc.ScreenLose.activeSelf);
        Assert.Equal("1100", Gc.textToNewLife.text);
        Assert.Contains("Sound: sndDie", Out);
        Assert.Contains("Analytics end event", Out);
        G("NewLife");
        Assert.Equal((650, 0f), (Gc.scores, Time.timeScale));
        Gc.scores = 1200;
        G("NewLife");
        Assert.Equal((100, 100f, 1f), (Gc.scores, Gc.playerData.healthCurrent, Time.timeScale));
        Assert.False(Gc.ScreenLose.activeSelf);
    }

    [Fact]
    public void ReplayKeepsProgressAfterAWinOnly()
    {
        Play("PlayerXPAdd 80");
        Gc.scores = 300;
        // (12, -12) wins the mission. Replay swaps in a new GameController between 0.68 s and 0.78
        // s, and after a win it keeps score, XP and level.
        Go(12, -12);
        Assert.True(Gc.ScreenWin.activeSelf && MissionCheck.Instance.Win);
        GameController old = Gc;
        G("Replay", "wait 0.68");
        Assert.Same(old, Gc);
        Run("wait 0.1");
        Assert.NotSame(old, Gc);
        Assert.Equal((300, 80, 2), (Gc.scores, Gc.playerXP, Gc.playerLVL));
        // A Replay without a win resets score, XP and level to 0, 0 and 1 but keeps the tutor
        // preference.
        G("Replay", "wait 0.8");
        Assert.Equal((0, 0, 1), (Gc.scores, Gc.playerXP, Gc.playerLVL));
        Assert.True(PlayerPrefs.HasKey("tutor"));
    }

    [Fact]
    public void PauseShopFlagAndMenu()
    {
        // Unpausing runs time, sets Play and shows the joystick canvas; isinmag true sets isshop.
        // Pausing reverses the first three, and LoadMenu brings in the menu scene within 0.02 s.
        G("SetPause false", "isinmag true");
        Assert.Equal((1f, GameState.Play, true, true), (Time.timeScale, Gc.playerData.gameState, Gc.joy.GetComponent<Canvas>().enabled, Gc.isshop));
        G("SetPause true");
        Assert.Equal((0f, GameState.Pause, false), (Time.timeScale, Gc.playerData.gameState, Gc.joy.GetComponent<Canvas>().enabled));
        G("LoadMenu", "wait 0.02");
        Assert.True(GameObject.Find("MenuManager") != null);
    }

    [Fact]
    public void PoliceRisesAStepAFrameAndCalmsWhenHidden()
    {
        // Aggression 25 with aggroCount 1 raises the status to 1 in one frame and to 3 by 0.1 s
        // later; aggression 1000 takes it to 5. With aggroCount 0, the status holds through 9.9 s,
        // and by 10.1 s status and aggression are both 0.
        Play();
        Gc.agression = 25;
        Gc.aggroCount = 1;
        Host.Frame();
        Assert.Equal(1, Gc.status);
        Run("wait 0.1");
        Assert.Equal(3, Gc.status);
        Gc.agression = 1000;
        Run("wait 0.1");
        Assert.Equal(5, Gc.status);
        Gc.aggroCount = 0;
        Run("wait 9.9");
        Assert.Equal(5, Gc.status);
        Run("wait 0.2");
        Assert.Equal((0, 0), (Gc.status, Gc.agression));
    }

    [Fact]
    public void AdsEveryThirdPressAndEveryFourthBot()
    {
        var ads = GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>();
        // Two presses and three bot counts request no ad. The third press and the fourth bot count
        // each request one, making 2.
        G("btnshowads", "btnshowads", "AddBotCounter", "AddBotCounter", "AddBotCounter");
        Assert.Equal(0, ads.requests);
        G("btnshowads", "AddBotCounter");
        Assert.Equal(2, ads.requests);
    }

    [Fact]
    public void DebugItemsAndKeyP()
    {
        // AddItems with key P gives 17 item kinds, two YBody, one FirstAidAdd and 1,000,000
        // points.
        Play("AddItems", "key P", "wait 0.04");
        Assert.Equal((17, 2, 1), (Bp.itemsDictionary.Count, Held(YBody), Held(FirstAidAdd)));
        Assert.Equal(1000000, Gc.scores);
    }
}
