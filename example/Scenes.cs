// The host's part of the start: the item and recipe data loaded as assets, and the "game" and "menu"
// scenes built and wired as the Unity scenes hold them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;
using UnityHost;
using Object = UnityEngine.Object;

/// <summary>
/// Static tables filled once by Setup; Program's command parser and printer read Items and Recipes
/// by name, and BuildGame hands them to the scene's components.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keyed by the first CSV column, which must also be an ItemType name; these are the shared
    /// templates that per-inventory copies are cloned from.
    /// </summary>
    public static readonly Dictionary<string, ItemStats> Items = new Dictionary<string, ItemStats>();
    /// <summary>
    /// Keyed by the recipe's result name, for example "Campfire", which BuildGame requires.
    /// </summary>
    public static readonly Dictionary<string, CraftingRecipe> Recipes = new Dictionary<string, CraftingRecipe>();
    /// <summary>
    /// Sets how many character meshes, materials and menu character objects are built.
    /// </summary>
    public const int Characters = 3;
    /// <summary>
    /// Sets how many level buttons the menu builds and its LevelMax.
    /// </summary>
    public const int Levels = 5;

    public static void Setup()
    {
        // A non-empty Items table marks setup as done, so a second call registers nothing twice;
        // an items.csv with no data rows leaves it empty, and the guard then lets setup run again.
        if (Items.Count > 0) return;
        // The Data folder is looked up beside the executable, not in the working directory.
        LoadData(Path.Combine(AppContext.BaseDirectory, "Data"));
        // The builders are handed over, not run; LoadScene later picks one by name.
        Host.RegisterScene("game", BuildGame);
        Host.RegisterScene("menu", BuildMenu);
        Host.RegisterAsset("Fx_fire", Host.Prefab(new GameObject("Fx_fire")));
    }

    static void LoadData(string folder)
    {
        foreach (string[] row in Rows(Path.Combine(folder, "items.csv")))
        {
            ItemStats item;
            // Columns are type name, display name and kind; clothes add a slot column at index 3,
            // so their values start at 4 and everyone else's at 3. A food row ending 20,5,30,0,10
            // gives healing 20, energy 5, fulness 30, oxygen 0, water 10. Every value column must
            // parse as a float.
            float[] v = row.Skip(row[2] == "clothes" ? 4 : 3).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // Food rows need five values and clothes rows four; other kinds ignore any values.
            if (row[2] == "food")
                item = new FoodStats { healingAmount = v[0], energyAmount = v[1], fulnessAmount = v[2], oxygenAmount = v[3], waterAmount = v[4] };
            else if (row[2] == "clothes")
                item = new ClothesStats { slot = Enum.Parse<Slot>(row[3]), AddHealth = v[0], AddEnergy = v[1], AddWarm = v[2], WarmCoaf = v[3] };
            else
                item = ScriptableObject.CreateInstance<ItemStats>();
            // An unknown type name makes Enum.Parse throw, which stops loading.
            item.type = Enum.Parse<ItemType>(row[0]);
            item.name = row[0];
            item.itemName = row[1];
            // The sprite carries only the type name.
            item.inventoryItemSprite = new Sprite { name = row[0] };
            // Only items of kind "build" get a prefab, named after the type.
            if (row[2] == "build") item.prefab = Host.Prefab(new GameObject(row[0]));
            // A repeated type name overwrites the earlier row.
            Items[row[0]] = item;
        }
        foreach (string[] row in Rows(Path.Combine(folder, "recipes.csv")))
        {
            var recipe = ScriptableObject.CreateInstance<CraftingRecipe>();
            recipe.name = row[0];
            recipe.result = Enum.Parse<ItemType>(row[0]);
            // Columns after the name are read as type and count pairs: "Campfire,Wood,3,Stone,2"
            // has length 5, giving (5-1)/2 = 2 ingredients, Wood×3 and Stone×2; an odd trailing
            // column is dropped.
            recipe.ingredients = Enumerable.Range(0, (row.Length - 1) / 2).Select(i => new CraftingIngredient
            { type = Enum.Parse<ItemType>(row[1 + 2 * i]), count = int.Parse(row[2 + 2 * i]) }).ToArray();
            Recipes[row[0]] = recipe;
        }
    }

    static IEnumerable<string[]> Rows(string path)
    {
        // The first line is a header and is skipped, as are blank lines; the split is a plain
        // comma split, so no field can hold a comma.
        return File.ReadAllLines(path).Skip(1).Where(l => l.Trim() != "").Select(l => l.Split(','));
    }

    // A scene object; its collider is the box position ± scale/2.
    static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        // Parent is set after position; Unity's parent setter keeps the world position, so the
        // object stays where it was placed.
        go.transform.parent = parent;
        return go;
    }

    static T With<T>(string name, Transform parent = null) where T : Component
    {
        // A new component's object sits at its parent's position, or at the origin without one.
        return Obj(name, parent == null ? Vector3.zero : parent.position, parent).AddComponent<T>();
    }

    static GameObject Box(string name, Vector3 position, Vector3 scale, bool trigger, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = Obj(name, position, parent, tag);
        // Scale is set before the collider is added; as noted above, the collider spans position ±
        // scale/2.
        go.transform.localScale = scale;
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    static void Grid<T>(string name, Transform parent) where T : Inventory
    {
        var inventory = With<T>(name, parent);
        // The grid is on the inventory's own object; Inventory.AddItem parents each slot's Text
        // under it.
        inventory.gridLayoutGroup = inventory.gameObject.AddComponent<GridLayoutGroup>();
    }

    /// <summary>
    /// Returns the same object, so a hidden object can be built and assigned in one expression.
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    static LootItem Loot(string name, ItemType type, Vector3 position)
    {
        var loot = Box(name, position, Vector3.one, true).AddComponent<LootItem>();
        loot.type = type;
        // Loot defaults to being used up and removed; callers override these for fish, water and
        // the chest.
        loot.doDestroyObject = true;
        loot.isFinite = true;
        return loot;
    }

    static Weapon Gun(string name, Transform holder, Vector3 offset, GameObject bullet, int magSize, int mags, float speed)
    {
        var w = Obj(name, holder.position + offset, holder).AddComponent<Weapon>();
        w.bullet = bullet;
        // Each gun starts with a full magazine.
        w.bulletsMagSize = w.bulletsInMag = magSize;
        w.bulletsMag = mags;
        w.speed = speed;
        return w;
    }

    static GameObject Shot(string name, string tag, bool isBullet, float delay, GameObject effect, GameObject sound)
    {
        // A small solid box at the origin with a gravity-free rigidbody, turned into a prefab for
        // weapons to fire.
        GameObject go = Box(name, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), false, tag);
        go.AddComponent<Rigidbody>().useGravity = false;
        var g = go.AddComponent<WGranade>();
        g.isBullet = isBullet;
        g.delay = delay;
        g.energy = 10;
        g.radius = 5;
        g.postEffect = effect;
        g.explSnd = sound;
        // Only shots tagged "PlayerBullet" count as the player's; the grenade shares that tag.
        g.byPlayer = tag == "PlayerBullet";
        return Host.Prefab(go);
    }

    static void BuildGame()
    {
        // The effect and sound prefabs come first because each shot prefab references them.
        GameObject explosion = Host.Prefab(new GameObject("Explosion"));
        GameObject explSnd = Host.Prefab(With<AudioSource>("sndExplosion").gameObject);
        GameObject playerBullet = Shot("PlayerBullet", "PlayerBullet", true, 3, explosion, explSnd);
        GameObject botBullet = Shot("BotBullet", "Bullet", true, 3, explosion, explSnd);
        // The grenade is not a bullet and has a shorter delay, 2 against 3.
        GameObject grenade = Shot("Grenade", "PlayerBullet", false, 2, explosion, explSnd);

        With<GBNHZshow>("GBNHZshow");
        With<LANRIDORFlurry>("LANRIDORFlurry");
        With<Analytics.Flurry>("Flurry");
        // These sound objects must exist before the GameObject.Find lookups below, which fetch
        // them by name.
        foreach (string name in new[] { "sndCoin", "sndHealthPack", "sndDie", "sndEat", "sndFry", "SoundChopWood", "SoundChopStone", "sndGetHit" })
            With<AudioSource>(name);
        With<DayNightSurvival>("DayNightSurvival");
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false);

        // The player: the moving root, and FPSController with the player's scripts and weapons.
        GameObject root = Obj("AnimatedCharacterTopDownCubeIslandSurvival", new Vector3(0, 1, 0));
        root.transform.localScale = new Vector3(0.8f, 2, 0.8f);
        root.AddComponent<CharacterController>().isTrigger = true;
        var control = root.AddComponent<playerControl>();
        control.anim = root.AddComponent<Animator>();
        // FPSController is a child of the moving root at its position and carries the "Player"
        // tag.
        GameObject fps = Box("FPSController", root.transform.position, new Vector3(1, 2, 1), false, "Player", root.transform);
        var pc = fps.AddComponent<PlayerController>();
        var wc = fps.AddComponent<WeaponController>();
        fps.AddComponent<Player>();
        pc.fps = fps.AddComponent<FirstPersonController>();
        pc.getHitSound = GameObject.Find("sndGetHit").GetComponent<AudioSource>();
        // One hidden mesh per character, indices 0 to Characters-1, parallel to the materials
        // below.
        pc.meshs = Enumerable.Range(0, Characters).Select(i => Hidden(With<SkinnedMeshRenderer>("Mesh" + i, fps.transform).gameObject)).ToArray();
        pc.Materials = Enumerable.Range(0, Characters).Select(i => new Material("Character" + i)).ToArray();
        pc.resp = root.transform;
        // Twelve guns, one per ItemType value 0–11, named after it. Index 0 has no bullet and 1000
        // rounds; index 6 fires the grenade at speed 2; the others fire playerBullet, 30 rounds,
        // speed 20; all carry 3 magazines.
        wc.weapons = Enumerable.Range(0, 12).Select(i => Gun(((ItemType)i).ToString(), fps.transform, new Vector3(0, 0, 1),
            i == 0 ? null : i == 6 ? grenade : playerBullet, i == 0 ? 1000 : 30, 3, i == 6 ? 2 : 20)).ToArray();
        // Creator sits 2 units ahead of the root and is its child, so it moves with the player.
        Obj("Creator", new Vector3(0, 1, 2), root.transform).AddComponent<Creator>();
        With<SkyCamera>("SkyCamera", root.transform).sky = With<Sky>("Sky");

        // The interface.
        GameObject game = Obj("Game", Vector3.zero);
        Transform ui = game.transform;
        // Twelve weapon texts, one per gun built above.
        pc.wtxt = Enumerable.Range(0, 12).Select(i => With<Text>("WeaponText" + i, ui)).ToArray();
        GameObject playing = Obj("PlayingPanel", Vector3.zero, ui);
        wc.playingPanel = playing;
        // The inventory and box panels start hidden while the playing panel stays active.
        wc.inventoryPanel = Hidden(Obj("InventoryPanel", Vector3.zero, ui));
        wc.BoxPanel = Hidden(Obj("BoxPanel", Vector3.zero, ui));
        // Each inventory type gets its own object; its Awake sets its static Instance.
        Grid<InventoryBackpack>("Backpack", ui);
        Grid<InventoryHotPanel>("HotPanel", ui);
        Grid<InventoryEquipped>("Equipped", ui);
        Grid<InventoryBackpackBox>("BackpackBox", ui);
        Grid<Box_pack>("Box", ui);
        var recipes = With<RecipesWindow>("Recipes", ui);
        // Buttons are parallel to the recipes array, one per recipe in dictionary order, named
        // "Recipe" plus the recipe name.
        recipes.recipes = Recipes.Values.ToArray();
        recipes.buttons = recipes.recipes.Select(r => Obj("Recipe" + r.name, Vector3.zero, recipes.transform)).ToArray();
        var details = With<RecipeDetails>("RecipeDetails", ui);
        // This lookup throws KeyNotFoundException when recipes.csv has no Campfire row.
        details.recipe = Recipes["Campfire"];
        details.text = details.gameObject.AddComponent<Text>();

        GameObject gcObject = Obj("GameController", Vector3.zero);
        var gc = gcObject.AddComponent<GameController>();
        var setup = gcObject.AddComponent<ItemsSetup>();
        // ItemsSetup receives the shared templates; its lookup is what Inventory.UpdateItemCount
        // clones from.
        setup.items = Items.Values.ToList();
        gcObject.AddComponent<MissionCheck>();
        gc.sndEat = GameObject.Find("sndEat").GetComponent<AudioSource>();
        gc.sndFry = GameObject.Find("sndFry").GetComponent<AudioSource>();
        gc.SoundChopWood = GameObject.Find("SoundChopWood").GetComponent<AudioSource>();
        gc.SoundChopStone = GameObject.Find("SoundChopStone").GetComponent<AudioSource>();
        gc.botsInRange = new List<Collider>();
        gc.lootsInRange = new List<Collider>();
        gc.playerController = pc;
        gc.weaponController = wc;
        gc.pltr = root.transform;
        gc.botMax = 2;
        gc.multiple = 10;
        gc.canCook = true;
        gc.ScreenGameGUI = game;
        gc.ScreenWin = Hidden(Obj("ScreenWin", Vector3.zero, ui));
        gc.ScreenLose = Hidden(Obj("ScreenLose", Vector3.zero, ui));
        // The respawn text lives under ScreenLose, so it shows and hides with that screen.
        gc.textToNewLife = With<Text>("TextToNewLife", gc.ScreenLose.transform);
        gc.tutor = Hidden(Obj("Tutor", Vector3.zero, ui));
        gc.intro = Hidden(Obj("Intro", Vector3.zero));
        gc.joy = Obj("Joystick", Vector3.zero, ui);
        gc.joy.AddComponent<Canvas>();
        // The Joystick component is shared by the controller and the player's movement script.
        control.joy = gc.joy.AddComponent<Joystick>();
        gc.joystickImage = gc.joy.AddComponent<Image>();
        With<Image>("Knob", gc.joy.transform);
        gc.btnCreator = Obj("BtnCreator", Vector3.zero, ui);
        gc.btnCancel = Obj("BtnCancel", Vector3.zero, ui);
        gc.Slider = Obj("Slider", Vector3.zero, ui);
        gc.Sliderhigh = Obj("Sliderhigh", Vector3.zero, ui);
        // The build buttons and sliders start at zero scale rather than inactive, the same way
        // Creator.HideButtons hides them again.
        foreach (GameObject b in new[] { gc.btnCreator, gc.btnCancel, gc.Slider, gc.Sliderhigh }) b.transform.localScale = Vector3.zero;
        gc.btnLoot = Hidden(Obj("BtnLoot", Vector3.zero, ui));
        gc.CookButton = Obj("CookButton", Vector3.zero, ui);
        // The controller holds the same panel objects as the weapon controller, not copies.
        gc.inventorypanel = wc.inventoryPanel;
        gc.boxpanel = wc.BoxPanel;
        gc.plaingpanel = playing;
        // Three map objects at x = 10, 20, 30 on z = -30.
        gc.PMapa = Enumerable.Range(1, 3).Select(i => Obj("Mapa" + i, new Vector3(i * 10, 0, -30))).ToArray();
        gc.lootJournal = With<LootJournal>("Journal", ui);
        gc.lootJournal.text = gc.lootJournal.gameObject.AddComponent<Text>();
        gc.save = With<Text>("Save", ui);
        gc.save.enabled = false;
        gc.daynight = GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>();
        gc.textSleeping = Hidden(Obj("TextSleeping", Vector3.zero, ui));
        gc.faderBlack1 = With<Image>("FaderBlack1", ui);
        gc.faderBlack2 = With<Image>("FaderBlack2", ui);
        // Both faders start disabled.
        gc.faderBlack1.enabled = gc.faderBlack2.enabled = false;
        gc.btnSleep = Obj("BtnSleep", Vector3.zero, ui);
        gc.buttonbuildbridge = Hidden(Obj("BtnBuildBridge", Vector3.zero, ui));
        gc.explosion = explosion;
        // Five wear slots in this order, assigned to the controller's fields by index below.
        ArmoryItemSprite[] wear = new[] { "Head", "Body", "Lags", "Hands", "Steps" }.Select(n => With<ArmoryItemSprite>(n + "Slot", ui)).ToArray();
        foreach (ArmoryItemSprite slot in wear) slot.SlotImage = slot.gameObject.AddComponent<Image>();
        gc.Head = wear[0]; gc.Body = wear[1]; gc.Lags = wear[2]; gc.Hands = wear[3]; gc.Steps = wear[4];

        // Two bridges, each with its Quest point (the hint) and Creator point (the build button).
        gc.materials = new[] { new Material("BridgeUnbuilt"), new Material("BridgeBuilt") };
        gc.bridges = new GameObject[2];
        var points = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            // Bridge i sits at z = 10 + 15i, so at 10 and 25.
            gc.bridges[i] = Obj("Bridge" + i, new Vector3(-20, 0, 10 + 15 * i));
            gc.bridges[i].AddComponent<MeshRenderer>();
            gc.bridges[i].AddComponent<MeshCollider>();
            foreach (string tag in new[] { "Quest", "Creator" })
            {
                // Each bridge gets two trigger boxes named by its index, a Quest box at x = -14
                // and a Creator box at x = -17, so questpoints runs Quest0, Creator0, Quest1,
                // Creator1.
                GameObject p = Box(i.ToString(), new Vector3(tag == "Quest" ? -14 : -17, 1, 10 + 15 * i), Vector3.one, true, tag);
                p.AddComponent<MeshRenderer>();
                points.Add(p);
            }
        }
        gc.questpoints = points.ToArray();

        // The world.
        Loot("Wood1", ItemType.Wood, new Vector3(4, 0.5f, 0));
        Loot("Wood2", ItemType.Wood, new Vector3(4, 0.5f, 3));
        Loot("Stone1", ItemType.Stone, new Vector3(-4, 0.5f, 0));
        Loot("Stone2", ItemType.Stone, new Vector3(-4, 0.5f, 3));
        // A fishing spot: like water it stays in the world, so a missed try can be tried again.
        LootItem fish = Loot("Fish1", ItemType.Fish, new Vector3(8, 0.5f, -4));
        fish.IsWater = true;
        fish.isFinite = false;
        LootItem water = Loot("Water1", ItemType.Water, new Vector3(8, 0.5f, 4));
        water.IsWater = true;
        water.isFinite = false;
        LootItem chest = Loot("Chest", ItemType.BBox, new Vector3(-8, 0.5f, -4));
        // The chest stays and can be looted again, holding up to 10, with 2 rope and 5 nails to
        // give.
        chest.doDestroyObject = false;
        chest.isFinite = false;
        chest.MaxSize = 10;
        chest.whatToLoot = new[] { new CraftingIngredient { type = ItemType.Rope, count = 2 }, new CraftingIngredient { type = ItemType.Nail, count = 5 } };
        LootItem treasure = Loot("Treasure", ItemType.Map, new Vector3(-8, 0.5f, 4));
        // The treasure pays 250 money.
        treasure.IsMoneyTresure = true;
        treasure.money = 250;
        // The coin prefab is used both for the two placed coins and as the bots' drop.
        GameObject coin = Host.Prefab(Box("Coin", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), true));
        coin.AddComponent<Coin>().addMoney = 25;
        // Two copies at z = -3 and -6, named Coin1 and Coin2.
        foreach (int i in new[] { 1, 2 }) Object.Instantiate(coin, new Vector3(0, 1, -3 * i), Quaternion.identity).name = "Coin" + i;
        var pack = Obj("HealthPack", new Vector3(0, 1, -10)).AddComponent<HealthPack>();
        pack.addH = 100;
        // The pack is tied to the FPSController's Player and transform.
        pack.player = fps.GetComponent<Player>();
        pack.pos = fps.transform;
        // A trigger tagged "Water"; only its tag distinguishes it from the other boxes.
        Box("WaterZone", new Vector3(12, 1, 12), new Vector3(4, 2, 4), true, "Water");
        gc.bbed = Box("Bed", new Vector3(-12, 1, -12), new Vector3(2, 2, 2), true, "Respawn").AddComponent<Sleeping>();
        Box("Portal", new Vector3(12, 1, -12), new Vector3(2, 2, 2), true, "Portal");
        GameObject tank = Box("Tank", new Vector3(3, 1, 15), new Vector3(2, 2, 2), false, "tank");
        // The tank's rigidbody is kinematic; the helicopter's below just ignores gravity.
        tank.AddComponent<Rigidbody>().isKinematic = true;
        GameObject helic = Box("Helicopter", new Vector3(-3, 1, 15), new Vector3(2, 2, 2), false, "Helic");
        helic.AddComponent<Rigidbody>().useGravity = false;
        helic.AddComponent<helicmove>();
        With<helicfire>("HelicGun", helic.transform);
        var shop = With<Shop>("Shop");
        // Seven shop entries named after ItemType values 0–6; prices go by index, from 0 to 500,
        // and every magazine count starts at 0.
        shop.weaponName = Enumerable.Range(0, 7).Select(i => ((ItemType)i).ToString()).ToArray();
        shop.btnImg = Enumerable.Range(0, 7).Select(i => With<Image>("ShopImage" + i, shop.transform)).ToArray();
        shop.btnTxt = Enumerable.Range(0, 7).Select(i => With<Text>("ShopName" + i, shop.transform)).ToArray();
        shop.btnTxt2 = Enumerable.Range(0, 7).Select(i => With<Text>("ShopMags" + i, shop.transform)).ToArray();
        shop.mags = new int[7];
        shop.price = new[] { 0, 50, 100, 150, 200, 300, 500 };
        var ambient = With<RandomSound>("Ambient");
        ambient.snd = ambient.gameObject.AddComponent<AudioSource>();
        ambient.sounds = new[] { new AudioClip { name = "Birds" }, new AudioClip { name = "Wind" } };
        With<CamSwipe>("CamSwipe");

        // Two bots with their weapons, and the prefabs they leave behind.
        GameObject ragdoll = Host.Prefab(new GameObject("BotRagDoll"));
        ragdoll.AddComponent<MaterialChanger>().meshObj = ragdoll.AddComponent<SkinnedMeshRenderer>();
        GameObject sndDeath = Host.Prefab(With<AudioSource>("sndDeath").gameObject);
        foreach (int i in new[] { 1, 2 })
        {
            // Bots stand at x = 10 and 20 on z = 20, tagged "Animal".
            GameObject bot = Box("Bot" + i, new Vector3(10 * i, 1, 20), new Vector3(0.8f, 2, 0.8f), false, "Animal");
            var sb = bot.AddComponent<ShootingBotController>();
            bot.AddComponent<NavMeshAgent>();
            bot.AddComponent<Player>().isBot = true;
            sb.weapons = bot.AddComponent<WeaponController>();
            // Each bot gets four guns at height 1.3 firing botBullet, 10 rounds a magazine and 5
            // magazines, with one mesh object per gun.
            sb.weapons.weapons = Enumerable.Range(0, 4).Select(w => Gun("BotWeapon" + w, bot.transform, new Vector3(0, 1.3f, 0), botBullet, 10, 5, 20)).ToArray();
            sb.weaponsMesh = Enumerable.Range(0, 4).Select(w => Obj("BotWeaponMesh" + w, bot.transform.position, bot.transform)).ToArray();
            sb.coin = coin;
            sb.anim = bot.AddComponent<Animation>();
            sb.animator = bot.AddComponent<Animator>();
            sb.animatorW = With<Animator>("BotWeaponAnimator" + i, bot.transform);
            sb.BotRagDoll = ragdoll;
            sb.sndDeath = sndDeath;
            sb.Shaders = new[] { new Material("BotRed"), new Material("BotBlue") };
            sb.meshObj = With<SkinnedMeshRenderer>("BotMesh" + i, bot.transform);
        }
    }

    static void BuildMenu()
    {
        var menu = With<MenuManager>("MenuManager");
        // The menus are bare RectTransform objects created without parents.
        menu.MainMenu = (RectTransform)new GameObject("MainMenu", typeof(RectTransform)).transform;
        menu.LevelMenu = (RectTransform)new GameObject("LevelMenu", typeof(RectTransform)).transform;
        menu.blocked = new Sprite { name = "blocked" };
        menu.star = Enumerable.Range(0, 5).Select(i => new Sprite { name = "star" + i }).ToArray();
        // Level buttons are numbered 1 to Levels; each has a background Image plus "Image" and
        // "Number" children.
        menu.lvlButton = Enumerable.Range(1, Levels).Select(i =>
        {
            GameObject button = Obj("Level" + i, Vector3.zero, menu.LevelMenu);
            button.AddComponent<Image>();
            With<Image>("Image", button.transform);
            With<Text>("Number", button.transform);
            return button;
        }).ToArray();
        menu.textLoading = With<Text>("TextLoading").gameObject;
        // The loading text object stays active, but its Text starts disabled.
        menu.textLoading.GetComponent<Text>().enabled = false;
        // LevelMax matches the number of level buttons.
        menu.playerInfo.LevelMax = Levels;
        var shop = With<mag>("mag");
        // One object per character under the character shop.
        shop.players = Enumerable.Range(0, Characters).Select(i => Obj("Character" + i, Vector3.zero, shop.transform)).ToArray();
    }
}
