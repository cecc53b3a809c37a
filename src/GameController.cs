/*
 * Holds the player's progress (scores, XP, level, day), moves items between world loot, the
 * backpack, worn slots and box containers, and saves and restores that state through PlayerPrefs.
 * LootTheItem(ItemType) adds one unit to the backpack and sets the shared canloot flag, which
 * Cook, CraftItem and the parameterless LootTheItem read right after the call to decide whether to
 * remove ingredients or destroy world objects. ConsumeItem removes one unit and refreshes the hot
 * panel and recipe UI. Start grants the fists, may open the intro, then LoadAllItems restores the
 * keys that SaveAllItems writes. Update runs the aggression countdown and the scene reload that
 * Replay schedules.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

#pragma warning disable 0612

/// <summary>
/// Awake fetches PlayerData with GetComponent, so this attribute keeps that lookup from returning
/// null.
/// </summary>
[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, filled on first access.
    /// </summary>
    private static GameController _instance;

    [Header("Звуки")]
    public AudioSource sndEat;
    public AudioSource sndFry;

    [Header("Список ботов")]
    public List<Collider> botsInRange;

    [Header("Список объектов")]
    public List<Collider> lootsInRange;

    [Header("Параметры игрока")]
    public bool isshop;
    /// <summary>
    /// Currency: money treasures add to it and NewLife spends it. It is saved under "scores".
    /// </summary>
    public int scores;
    public int playerXP;
    public int playerLVL;
    /// <summary>
    /// Threshold for the next level: (int)(L * sqrt(L)) * 75. For L=1 this is 75. For L=2 it is
    /// (int)2.83 = 2, so 150. For L=4 it is 8 * 75 = 600.
    /// </summary>
    public int playerXPtogetLVL;
    /// <summary>
    /// Same formula applied to L-1, so at level 1 it is 0.
    /// </summary>
    public int playerXPtogetLVLprev;
    /// <summary>
    /// Price of a revive in NewLife.
    /// </summary>
    public int scoresToNewLife;
    public int Day = 1;

    /// <summary>
    /// Worn clothes, at most one item per slot. Wear refuses a slot that is taken. SaveAllItems
    /// writes each entry as a string under the slot's name.
    /// </summary>
    public Dictionary<Slot, ItemType> Slots = new Dictionary<Slot, ItemType>();
    public PlayerController playerController;
    public WeaponController weaponController;
    public PlayerData playerData;

    public Transform pltr;

    private Dictionary<Slot, bool> _Slots;

    [Header("Параметры ботов")]
    public int botMax;
    /// <summary>
    /// Compared with botMax in CanMakeBot.
    /// </summary>
    public int botNum;
    /// <summary>
    /// Counts AddBotCounter calls and wraps to 0 on the fourth.
    /// </summary>
    public int botCounter;

    [Header("GUI")]
    public GameObject ScreenWin;
    public GameObject ScreenLose;
    public GameObject ScreenGameGUI;
    public GameObject tutor;
    public GameObject intro;
    public GameObject joy;
    public Image joystickImage;
    public GameObject btnCreator;
    public GameObject btnCancel;
    public GameObject Slider;
    public GameObject Sliderhigh;
    public GameObject btnLoot;

    private bool tutorOpened;

    public GameObject CookButton;
    public bool canCook;

    public Text textToNewLife;

    public GameObject[] PMapa;

    public GameObject inventorypanel;
    public GameObject boxpanel;
    public GameObject plaingpanel;

    public float fbGridSize = 2.72f;

    public GameObject[] bridges;
    public Material[] materials;
    public GameObject[] questpoints;
    public GameObject buttonbuildbridge;
    public Creator creator;
    public BuildSaver buildsaver;
    private Transform creatorTr;
    public HealthBarResources healthBarForResources;

    [Header("Сообщения")]
    public LootJournal lootJournal;
    public string lootPhraseFormat = "You picked up a {0}";
    public StatBar savebar;
    public Text save;
    /// <summary>
    /// Result of the most recent LootTheItem(ItemType) call. Callers read it immediately after to
    /// learn whether the item fitted.
    /// </summary>
    public bool canloot;

    [Header("Сон")]
    public DayNightSurvival daynight;
    public GameObject textSleeping;
    public Image faderBlack1;
    public Image faderBlack2;
    public GameObject btnSleep;
    public Sleeping bbed;

    [Header("Полиция")]
    public int status;
    public int agression;
    public float multiple;
    public float aggroCount;
    public bool hide;
    /// <summary>
    /// Hiding countdown in seconds. It starts at 15, but AgreessionControl resets it to 10 whenever
    /// status is 0.
    /// </summary>
    public float time2hide = 15f;
    public GameObject explosion;
    // Для одежды
    [Header("Одежда")]
    public ArmoryItemSprite Head;
    public ArmoryItemSprite Body;
    public ArmoryItemSprite Lags;
    public ArmoryItemSprite Hands;
    public ArmoryItemSprite Steps;

    [Header("Звуки")]
    public AudioSource SoundChopWood;
    public AudioSource SoundChopStone;
    private bool doMakeBots;
    /// <summary>
    /// Measured in unscaled time, so the reload delay keeps counting while Time.timeScale is 0.
    /// </summary>
    private float replayTimer;
    private bool replayPending = false;
    private GameObject go;
    private float ktk;
    private float ktk2;
    #region New Life logic

    /// <summary>
    /// Returns the cached instance. Otherwise it searches the scene for one, and failing that
    /// creates a new GameObject carrying the component.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
                if (_instance == null)
                {
                    var obj = new GameObject("GameController");
                    _instance = obj.AddComponent<GameController>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// On every fourth call the counter goes 1, 2, 3, 4 and exceeds 3, so it resets to 0 and calls
    /// Show on the object named "GBNHZshow".
    /// </summary>
    public void AddBotCounter()
    {
        botCounter++;
        if (botCounter > 3)
        {
            botCounter = 0;
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().Show();
        }
    }

    public void isinmag(bool y)
    {
        isshop = y;
    }

    public void BtnSleep()
    {
        // Delegates to the assigned bed component.
        bbed.Sleeeep();
    }

    /// <summary>
    /// Uses the public num field as the bridge index. It swaps in materials[1], enables the mesh
    /// collider, removes one bridge item and stores "bridge"+num = 1.
    /// </summary>
    public void BtnBuild()
    {
        bridges[num].GetComponent<MeshRenderer>().sharedMaterial = materials[1];
        bridges[num].GetComponent<MeshCollider>().enabled = true;
        InventoryBackpack.Instance.RemoveItem(ItemType.bridge);
        PlayerPrefs.SetInt("bridge" + num, 1);
    }

    /// <summary>
    /// Grants at most one level per call. XP is cumulative and is not reset. Example: at level 1
    /// with 70 XP, adding 10 gives 80 ≥ 75, so the level becomes 2 with threshold 150 and previous
    /// 75. Leftover XP above several thresholds needs further calls to level again.
    /// </summary>
    public void PlayerXPAdd(int x)
    {
        playerXP += x;
        if (playerXP >= playerXPtogetLVL)
        {
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().Show();
            playerLVL += 1;
            playerXPtogetLVL = ((int)(playerLVL * Mathf.Sqrt(playerLVL))) * 75;
            playerXPtogetLVLprev = ((int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1))) * 75;
            // Reports the event with the new level appended to "level".
            GameObject.Find("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventNameKeyVal("GetXP", "GetXP", "level" + playerLVL.ToString());
        }
    }
    #region Save And Load items
    /// <summary>
    /// Grants one of each listed item, plus two YBody and one YHands. Each goes through
    /// LootTheItem, so backpack capacity still applies.
    /// </summary>
    public void AddItems()
    {
        LootTheItem(ItemType.Wood);
        LootTheItem(ItemType.Stone);
        LootTheItem(ItemType.Iron);
        LootTheItem(ItemType.Flower);
        LootTheItem(ItemType.Bottle);
        LootTheItem(ItemType.Campfire);
        LootTheItem(ItemType.AnimalSkin);
        LootTheItem(ItemType.Charcoal);
		LootTheItem(ItemType.Flint);
		LootTheItem(ItemType.Fiber);
		LootTheItem(ItemType.Stick);
		LootTheItem(ItemType.Rope);
		LootTheItem(ItemType.Nail);
        LootTheItem(ItemType.FirstAidAdd);

        LootTheItem(ItemType.YBody);
        LootTheItem(ItemType.YBody);
        LootTheItem(ItemType.YHands);

        Debug.Log("<color=green>AddItems Ok...</color>");
    }
    public void LoadAllItems()
    {
        #region Load All Items...
        // Load XP
        playerXP = PlayerPrefs.GetInt("playerXP", 0);
        // A fresh save starts on day 1.
        Day = PlayerPrefs.HasKey("Day") ? PlayerPrefs.GetInt("Day") : 1;
        playerLVL = PlayerPrefs.GetInt("playerLVL", 1);
        // Thresholds are recomputed from the level rather than stored.
        playerXPtogetLVL = ((int)(playerLVL * Mathf.Sqrt(playerLVL))) * 75;
        playerXPtogetLVLprev = ((int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1))) * 75;

        // When the "amazon" key is 1, missing saved scores default to 100000. Otherwise GetInt
        // falls back to 0.
        if (PlayerPrefs.GetInt("amazon", 0) == 1)
        {
            PlayerPrefs.SetInt("amazon", 1);
            scores = PlayerPrefs.GetInt("scores", 100000);
        }
        else
        {
            scores = PlayerPrefs.GetInt("scores");
        }
        // Stored day time, 0 when absent, is handed to the day/night component.
        var t = PlayerPrefs.HasKey("daytime") ? PlayerPrefs.GetFloat("daytime") : 0;
        GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().AddTime(t);

        // Load Items [x]
        foreach (ItemType item in System.Enum.GetValues(typeof(ItemType)))
        {
            // Units are re-added one at a time through LootTheItem, so capacity checks and
            // per-type InventorySize increments apply during loading.
            LoadItem(item);
        }
        // Load Player Position
        if (PlayerPrefs.HasKey("PPX") && PlayerPrefs.HasKey("PPY") && PlayerPrefs.HasKey("PPZ") && PlayerPrefs.HasKey("PRX") && PlayerPrefs.HasKey("PRY") && PlayerPrefs.HasKey("PRZ"))
        {
            // Values were saved as truncated ints. The y gets +1 here and another +1 when applied,
            // so stored PPY 3 places the player at y 5.
            Vector3 pos = new Vector3(PlayerPrefs.GetInt("PPX"), PlayerPrefs.GetInt("PPY") + 1, PlayerPrefs.GetInt("PPZ"));
            Vector3 rot = new Vector3(PlayerPrefs.GetInt("PRX"), PlayerPrefs.GetInt("PRY"), PlayerPrefs.GetInt("PRZ"));
            GameObject.Find("AnimatedCharacterTopDownCubeIslandSurvival").transform.position = pos + new Vector3(0, 1, 0);
            GameObject.Find("AnimatedCharacterTopDownCubeIslandSurvival").transform.rotation = Quaternion.Euler(rot);
        }



        // Load Player Wear
        foreach (Slot item in System.Enum.GetValues(typeof(Slot)))
        {
            // Slots must not already hold the slot, because Dictionary.Add throws on a duplicate
            // key. Called from Start, it is still empty.
            if (PlayerPrefs.HasKey(item.ToString()))
            {
                // The saved item name is turned back into an ItemType by ItemsSetup.
                Slots.Add(item, ItemsSetup.Instance.GetType(PlayerPrefs.GetString(item.ToString())));
            }
        }

        // Wear Items
        foreach (ItemType item in Slots.Values)
        {
            // LoadWear reapplies sprites and max stats without consuming anything, because worn
            // items are kept apart from the backpack counts.
            LoadWear(item);
        }
        // Resyncs the used-slot count to the number of entries in the backpack dictionary after
        // loading.
        playerData.InventorySize = InventoryBackpack.Instance.itemsDictionary.Count;

        #endregion
        Debug.Log("<color=green>LoadAllItems Ok...</color>");
    }

    /// <summary>
    /// Writes exactly the keys LoadAllItems reads. Position and rotation are cast to int,
    /// truncating toward zero.
    /// </summary>
    public void SaveAllItems()
    {
        #region Save All Items
        Vector3 pos = GameObject.Find("AnimatedCharacterTopDownCubeIslandSurvival").transform.position;
        Vector3 rot = GameObject.Find("AnimatedCharacterTopDownCubeIslandSurvival").transform.rotation.eulerAngles;
        PlayerPrefs.SetInt("PPX", (int)pos.x);
        PlayerPrefs.SetInt("PPY", (int)pos.y);
        PlayerPrefs.SetInt("PPZ", (int)pos.z);
        PlayerPrefs.SetInt("PRX", (int)rot.x);
        PlayerPrefs.SetInt("PRY", (int)rot.y);
        PlayerPrefs.SetInt("PRZ", (int)rot.z);

        PlayerPrefs.SetInt("Day", Day);
        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.SetInt("playerXP", playerXP);
        PlayerPrefs.SetInt("playerLVL", playerLVL);
        PlayerPrefs.SetFloat("daytime", GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().time);

        // Save Items [x]
        foreach (ItemType item in System.Enum.GetValues(typeof(ItemType)))
        {
            SaveItem(item);
        }

        // Save Player Wear
        foreach (Slot i in Slots.Keys)
        {
            PlayerPrefs.SetString(i.ToString(), Slots[i].ToString());
        }
        #endregion
        Debug.Log("<color=green>SaveAllItems Ok...</color>");
    }

    public IEnumerator offsave()
    {
        // WaitForSeconds runs on scaled time, so while the game is paused the text stays until
        // play resumes.
        yield return new WaitForSeconds(4);
        save.enabled = false;
    }

    private void SaveItem(ItemType it)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(it) && InventoryBackpack.Instance.itemsDictionary[it].count > 0)
        {
            // The key uses the enum's numeric value, so renumbering ItemType would shift saved
            // counts onto other items.
            PlayerPrefs.SetInt("item" + ((int)it).ToString(), InventoryBackpack.Instance.itemsDictionary[it].count);
        }
        else
        {
            PlayerPrefs.SetInt("item" + ((int)it).ToString(), 0);
        }
    }

    private void LoadItem(ItemType it)
    {
        // The type with value 0 always receives one unit and ignores any saved count.
        if ((int)it == 0)
        {
            LootTheItem(it);
            return;
        }

        int m;
        if (PlayerPrefs.HasKey("item" + ((int)it).ToString()))
        {
            m = PlayerPrefs.GetInt("item" + ((int)it).ToString());
        }
        else
        {
            m = 0;
        }

        // One LootTheItem call per unit, so a saved count of 5 means five calls, each updating the
        // UI and the journal.
        for (int i = 0; i < m; i++)
        {
            LootTheItem(it);
        }
    }
    #endregion
    public void NewLife()
    {
        Debug.Log("QWE");

        // Below the price nothing happens and the lose screen stays. Example: scores 500 and price
        // 200 leave 300.
        if (scores >= scoresToNewLife)
        {
            scores -= scoresToNewLife;
            playerController.playerData.healthCurrent = playerController.playerData.healthMax;
            ShowJOY();
            // Undoes the pause so play resumes.
            Time.timeScale = 1f;
            playerController.isActive = true;
            ScreenLose.SetActive(false);
            Debug.Log("RELOAD");

            GameObject.Find("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventNameKeyVal("UseTotemOfRes", "UseTotemOfRes", "resume");
        }
    }
    #endregion
    public void AddEnergy(int x)
    {
        // Added with no clamp here.
        playerData.energyCurrent += x;
    }

    public void Cook()
    {

        bool hasMeat = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat) && InventoryBackpack.Instance.itemsDictionary[ItemType.Meat].count > 0;
        // Cook requires Meat held (count above zero, as ConsumeItem tests) and canCook to be true.
        if (hasMeat && canCook)
        {
            // Fried meat is added before the raw meat is removed; if a full inventory refuses the
            // new type, the meat is kept and nothing is cooked.
            LootTheItem(ItemType.FriedMeat);
            if (!canloot) return;
            ConsumeItem(ItemType.Meat);
            // Reached only when the cook succeeded, so the sound and the closing inventory signal
            // a real cook.
            weaponController.CloseInventory();
            sndFry.Play();
        }
    }

    // Собираем предмет по рецепту крафта
    public void CraftItem(CraftingRecipe craftingRecipe)
    {
        // The result is added first. Ingredients are taken only if it fitted. Example: a recipe of
        // 2 Wood and 1 Stone makes three ConsumeItem calls.
        LootTheItem(craftingRecipe.result);
        if (canloot)
        {
            foreach (var ingredients in craftingRecipe.ingredients)
            {
                for (int i = 0; i < ingredients.count; i++)
                {
                    ConsumeItem(ingredients.type);
                }
            }
        }
    }

    // UI BUTTONS USETEM 
    public void UseItem(int type)
    {
        // UI buttons pass the enum as an int.
        CreateItem((ItemType)type);
    }

    /// <summary>
    /// Builds the object when a prefab is given: isBuild follows whether go is non-null, whatever
    /// the caller passed. It spawns at the last raycast hit plus the player's forward vector and
    /// hands the object to the creator.
    /// </summary>
    private GameObject CreateObject(ItemType it, GameObject go, Quaternion q, Vector3 voffset, bool isBuild = false, int type = -1)
    {
        if (go != null)
        {
            isBuild = true;
            // Depends on hitInfo from the raycast in CreateItem, so this must run after that
            // raycast.
            go = Instantiate(go, hitInfo.point + playerController.transform.forward, go.transform.rotation);
            creator.UpdateObj2(go);
        }
        else
        {
            isBuild = false;
        }
        go.transform.rotation = q;
        if (isBuild)
        {
            // Parked far below the level until the creator moves it into place.
            go.transform.position = new Vector3(0, -1000, 0);
            if (type >= 0)
            {
                // With a type of 0 or more, the object becomes the creator's current object and
                // the build buttons and sliders are shown at full scale. The item type is
                // remembered in objtype.
                creator.obj = go;
                btnCreator.transform.localScale = Vector3.one;
                btnCancel.transform.localScale = Vector3.one;
                Slider.transform.localScale = Vector3.one;
                Sliderhigh.transform.localScale = Vector3.one;
                creator.objtype = it;
            }
        }
        else
        {
            // Only the non-build path takes a unit from the backpack here.
            ConsumeItem(it);
        }

        weaponController.CloseInventory();
        return go;
    }

    /// <summary>
    /// Runs every frame from Update. With multiple 10 and agression 25, status goes 0→1→2→3 over
    /// three frames and stops because 25 &gt; 30 is false. Any positive agression raises status
    /// from 0, since multiple*0 is 0. Once hiding with aggroCount below 1, the timer counts down
    /// and then clears agression and status. The next frame resets hide and time2hide.
    /// </summary>
    public void AgreessionControl()
    {
        if ((agression > multiple * status) && (status < 5)) status++;
        if (status > 0)
        {
            if (aggroCount < 1) { hide = true; }
        }
        else
        {
            hide = false;
            time2hide = 10f;
        }

        if ((hide) && (aggroCount < 1))
        {
            if (time2hide > 0)
            {
                time2hide -= Time.deltaTime;
            }
            else
            {
                agression = 0;
                status = 0;
            }
        }
    }

    #region USE ITEM
    public void CreateItem(ItemType type)
    {
        // Throws if ItemsSetup has no entry for the type.
        var stats = ItemsSetup.Instance.itemsDictionary[type];
        // Without a max distance the ray is unlimited. Nothing is created when nothing lies below
        // the player.
        if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
        {
            // Passes type 1 so the build UI opens for placement.
            CreateObject(stats.type, stats.prefab, stats.prefab.transform.rotation, Vector3.zero, true, 1);
        }

    }
    #region Lootable

    public void ProcessLoot(Collider other, bool isEnter)
    {
        // The loot button stays on while other loot is still in range.
        btnLoot.SetActive(isEnter || lootsInRange.Any(l => l != null && l != other));
        if (isEnter)
        {
            // The list never holds duplicates.
            if (!lootsInRange.Contains(other)) lootsInRange.Add(other);
        }
        else
        {
            if (lootsInRange.Contains(other)) lootsInRange.Remove(other);
        }
    }

    /// <summary>
    /// Acts on the first non-null collider in list order, meaning the earliest one still in range.
    /// That can be a destroy-on-loot item, a container that opens the box panel, or a money
    /// treasure.
    /// </summary>
    public void LootTheItem()
    {
        if (lootsInRange.Where(l => l != null).Count() > 0) // Хоть какой-то предмет входит в круг лутания
        {
            var nearestLoot = lootsInRange.Where(l => l != null).FirstOrDefault();
            var lootItem = nearestLoot.GetComponent<LootItem>();
            if (lootItem != null)
            {
                if (!lootItem.IsMoneyTresure)
                {
                    if (lootItem.doDestroyObject == true)
                    {
                        weaponController.playingPanel.SetActive(true);
                        if (lootItem.type == ItemType.Fish)
                        {
                            // 20% шанс подобрать рыбу.
                            if (Random.Range(0,100) < 20)
                            {
                                LootTheItem(lootItem);
                            }
                        }
                        else
                        {
                            LootTheItem(lootItem);
                        }
                        // Resumes play after the single item is taken.
                        SetPause(false);
                        // Water sources stay in the world so they can be looted again, and so does an
                        // item that a full inventory refused.
                        if (!lootItem.IsWater && canloot) { Destroy(lootItem.gameObject); }
                        btnLoot.SetActive(false);
                    }
                    else
                    {
                        // Containers pause the game and show the box panel filled with the
                        // container's contents.
                        SetPause(true);
                        weaponController.BoxPanel.SetActive(true);
                        weaponController.playingPanel.SetActive(false);
                        Loot2backpack(lootItem);
                        btnLoot.SetActive(false);
                    }
                }
                else
                {
                    // Money treasures add to the score and bypass the inventory, so they are always
                    // taken.
                    scores += lootItem.money;
                    canloot = true;
                }
            }
            // Infinite loot stays listed so it can be looted again. Colliders without a LootItem
            // are dropped.
            if (canloot)
            {
                if (lootItem == null || lootItem.isFinite)
                {
                    if (lootsInRange.Contains(nearestLoot)) lootsInRange.Remove(nearestLoot);
                    // Bottles and fish are not destroyed here, even when doDestroyObject is set.
                    if (lootItem != null && lootItem.doDestroyObject && lootItem.type != ItemType.Bottle && lootItem.type != ItemType.Fish) Destroy(nearestLoot.gameObject);
                }
                if (lootsInRange.Count <= 0) btnLoot.SetActive(false);
            }
        }
        else
        {
            // Only null entries from destroyed objects remain here, so the list is emptied.
            btnLoot.SetActive(false);
            lootsInRange.Clear();
        }
    }


    public void LootTheItem(LootItem item)
    {
        LootTheItem(item.type);
    }

    /// <summary>
    /// Binds the container to Box_pack, copies its sizes, and flattens whatToLoot into parallel
    /// type and count arrays for the box UI.
    /// </summary>
    public void Loot2backpack(LootItem item)
    {
        Box_pack.Instance.loot = item;
        Box_pack.Instance.MaxSize = item.MaxSize;
        Box_pack.Instance.CurrentSize = item.CurrenSize;
        InventoryBackpackBox.Instance.GatherAllitem();
        ItemType[] type = new ItemType[item.whatToLoot.Length];
        int[] count = new int[item.whatToLoot.Length];
        for (int i=0; i< item.whatToLoot.Length; i++)
        {
            type[i] = item.whatToLoot[i].type;
            count[i] = item.whatToLoot[i].count;
        }
        Loot2backpack(type, count);
        
    }

    public void Loot2backpack(ItemType[] type, int[] count)
    {
        // Re-enables the grid before the box UI updates its cells.
        Box_pack.Instance.gridLayoutGroup.enabled = true;

        Box_pack.Instance.UpdateItemCount(type, count);
    }

    
    /// <summary>
    /// Writes what is left in the box back into the bound container, then empties both box UIs.
    /// Capture must come before removal, or the container would be saved empty.
    /// </summary>
    public void poot2backpack() // В ящик
    {
        List<ItemType> type = new List<ItemType>();
        List<int> count = new List<int>();

        // Enum order fixes the order of entries in whatToLoot.
        foreach (ItemType i in System.Enum.GetValues(typeof(ItemType)))
        {
            if (Box_pack.Instance.itemsDictionary.ContainsKey(i))
            {
                type.Add(i);
                count.Add(Box_pack.Instance.itemsDictionary[i].count);
            }
        }
        poot2backpack(type, count);

        foreach (ItemType i in ItemsSetup.Instance.itemsDictionary.Keys)
        {
                Box_pack.Instance.RemoveItem(i, true);
        }

        foreach (ItemType i in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            InventoryBackpackBox.Instance.RemoveItem(i, true);
        }
       
        
    }

    
    /// <summary>
    /// Replaces whatToLoot wholesale. count must be at least as long as type, or indexing it
    /// throws.
    /// </summary>
    public void poot2backpack(List<ItemType> type, List<int> count)
    {
        Box_pack.Instance.loot.whatToLoot =  new CraftingIngredient[type.Count];
        for (int i = 0; i < type.Count; i++)
        {
            Box_pack.Instance.loot.whatToLoot[i] = new CraftingIngredient();
            Box_pack.Instance.loot.whatToLoot[i].type = type[i];
            Box_pack.Instance.loot.whatToLoot[i].count = count[i];
        }
    }
    

    /// <summary>
    /// Adds count units one by one, and nothing when count is 0 or less. canloot afterwards
    /// reflects the last unit.
    /// </summary>
    public void LootTheItem(ItemType itemType,int count)
    {
        for (int i = 0; i < count; i++)
        {
            LootTheItem(itemType);
        }
    }
    /// <summary>
    /// A type already present always stacks, even with a count of 0. A new type needs InventorySize
    /// &lt; InventoryMaxSize. With max 10 and size 10 it is refused, "Can`t loot" is logged and
    /// canloot is false.
    /// </summary>
    public void LootTheItem(ItemType type)
    {
        InventoryBackpack.Instance.gridLayoutGroup.enabled = true;
        int counts = 0;
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
        {
            // counts is the new total handed to the backpack and hot panel.
            counts = InventoryBackpack.Instance.itemsDictionary[type].count + 1;
            canloot = true;

        }
        else
        {
            if (playerData.InventorySize < playerData.InventoryMaxSize)
            {
                Instance.playerData.InventorySize++;
                Instance.canloot = true;
                counts = 1;
            }
            else
            {
                lootJournal.AddText("Can`t loot", true);
                Instance.canloot = false;
                counts = 0;
            }
        }

        if (canloot)
        {
            InventoryBackpack.Instance.UpdateItemCount(type, counts);
            InventoryHotPanel.Instance.UpdateItemCount(type, counts);
            RecipeDetails.Instance.UpdateCount();
            RecipesWindow.Instance.UpdateAvailability();
            lootJournal.AddText(string.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
        }
    }
    #endregion

    public void UpdateItems()
    {
    }
    public bool ConsumeItem(ItemType type)
    {
        // A missing type or a zero count returns false and changes nothing.
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) && InventoryBackpack.Instance.itemsDictionary[type].count > 0)
        {
            int counts = InventoryBackpack.Instance.itemsDictionary[type].count;
            // The expected remaining count is sent to the hot panel, while the backpack decrements
            // itself through RemoveItem.
            counts -= 1;
            InventoryBackpack.Instance.RemoveItem(type);
            InventoryHotPanel.Instance.UpdateItemCount(type, counts);
            RecipeDetails.Instance.UpdateCount();
            RecipesWindow.Instance.UpdateAvailability();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works on playerData.counterGathered indexed by the enum value, separate from the backpack.
    /// </summary>
    public bool ConsumeItem( LootItem item)
    {
        if (playerData.counterGathered[(int)item.type] > 0)
        {
            playerData.counterGathered[(int)item.type] -= 1;
            return true;
        }
        return false;
    }
    public void Equip(ItemType type)
    {
        // Throws if the type is not in the backpack.
        var stats = InventoryBackpack.Instance.itemsDictionary[type];
        // Instantiate produces a separate Unity object, so the equipped entry is its own instance
        // that points back to the backpack.
        var copy = Instantiate(stats);
        copy.parentInventory = InventoryBackpack.Instance;

        InventoryEquipped.Instance.AddItem(copy);
        weaponController.ChangeWeaponTo(type);
    }

    public void Eat(ItemType type)
    {
        var stats = ItemsSetup.Instance.itemsDictionary[type];
        if (stats is FoodStats)
        {
            var foodStats = stats as FoodStats;
            // Stats change only if a unit was actually consumed.
            if (ConsumeItem(type))
            {
                playerData.ChangeStats(foodStats.healingAmount, foodStats.energyAmount, foodStats.fulnessAmount, foodStats.oxygenAmount, foodStats.waterAmount);
                sndEat.Play();
            }
        }
    }

    public void UpdateWear(ClothesStats clothes)
    {
        // Other slot values change nothing.
        switch (clothes.slot)
        {
            case Slot.head:
                Head.SlotImage.sprite = clothes.inventoryItemSprite;
                Head.Type = clothes.type;
                break;
            case Slot.body:
                Body.SlotImage.sprite = clothes.inventoryItemSprite;
                Body.Type = clothes.type;
                break;
            case Slot.hand:
                Hands.SlotImage.sprite = clothes.inventoryItemSprite;
                Hands.Type = clothes.type;
                break;
            case Slot.lags:
                Lags.SlotImage.sprite = clothes.inventoryItemSprite;
                Lags.Type = clothes.type;
                break;
            case Slot.steps:
                Steps.SlotImage.sprite = clothes.inventoryItemSprite;
                Steps.Type = clothes.type;
                break;
            default:
                break;
        }
    }

    public void Wear(ItemType type)
    {
        var stats = ItemsSetup.Instance.itemsDictionary[type];
        if (stats is ClothesStats)
        {
            var clothes = stats as ClothesStats;
            // An occupied slot refuses the item and nothing is consumed.
            if (!Slots.ContainsKey(clothes.slot))
            {
                if (ConsumeItem(type))
                {
                    Slots.Add(clothes.slot, type);
                    UpdateWear(clothes);
                    // Max stats grow only on a successful wear.
                    playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf);
                }
            }
        }
    }

    public void LoadWear(ItemType type)
    {
        var stats = ItemsSetup.Instance.itemsDictionary[type];
        if (stats is ClothesStats)
        {
            var clothes = stats as ClothesStats;
            // Applies only to slots restored by LoadAllItems.
            if (Slots.ContainsKey(clothes.slot))
            {
                UpdateWear(clothes);
                playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf);
            }
        }
    }
#endregion
#region All Menu
    public void SwitchIntro(bool on)
    {
        SetPause(on);
        ScreenGameGUI.SetActive(!on);
        intro.SetActive(on);
        Color deactiv = Color.white;
        // Hides the joystick's first child while the intro is shown.
        if (on) deactiv.a = 0;
        joy.transform.GetChild(0).GetComponent<Image>().color = deactiv;
    }

    /// <summary>
    /// On the first call the tutorial is shown, the game paused and "tutor" written. Later calls
    /// only unpause.
    /// </summary>
    public void OpenTutor()
    {
        tutorOpened = PlayerPrefs.HasKey("tutor");
        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            tutor.SetActive(true);
            SetPause(true);
            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }

    public void HideJOY()
    {
        joy.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }

    public void ShowJOY()
    {
        joy.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }

    public void LoadMission()
    {
        SwitchIntro(true);
        // Start skips LoadMission once "tutor_" is 1.
        PlayerPrefs.SetInt("tutor_", 1);
    }

    public void LoadMenu()
    {
        PlayerPrefs.SetInt("money", 10000);
        SceneManager.LoadScene("menu");
        // Time.timeScale is static and survives scene loads, so it is restored here in case the
        // game was paused.
        Time.timeScale = 1f;
    }

    public void Replay()
    {
        // Every PlayerPrefs key is wiped first.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteKey("PPX");
        PlayerPrefs.DeleteKey("PPY");
        PlayerPrefs.DeleteKey("PPZ");
        PlayerPrefs.DeleteKey("PRX");
        PlayerPrefs.DeleteKey("PRY");
        PlayerPrefs.DeleteKey("PRZ");
        PlayerPrefs.DeleteKey("L1PX");
        PlayerPrefs.DeleteKey("L1PY");
        PlayerPrefs.DeleteKey("L1PZ");
        PlayerPrefs.DeleteKey("L1RX");
        PlayerPrefs.DeleteKey("L1RY");
        PlayerPrefs.DeleteKey("L1RZ");
        PlayerPrefs.DeleteKey("L2PX");
        PlayerPrefs.DeleteKey("L2PY");
        PlayerPrefs.DeleteKey("L2PZ");
        PlayerPrefs.DeleteKey("L2RX");
        PlayerPrefs.DeleteKey("L2RY");
        PlayerPrefs.DeleteKey("L2RZ");
        PlayerPrefs.DeleteKey("L3PX");
        PlayerPrefs.DeleteKey("L3PY");
        PlayerPrefs.DeleteKey("L3PZ");
        PlayerPrefs.DeleteKey("L3RX");
        PlayerPrefs.DeleteKey("L3RY");
        PlayerPrefs.DeleteKey("L3RZ");
        PlayerPrefs.DeleteKey("L4PX");
        PlayerPrefs.DeleteKey("L4PY");
        PlayerPrefs.DeleteKey("L4PZ");
        PlayerPrefs.DeleteKey("L4RX");
        PlayerPrefs.DeleteKey("L4RY");
        PlayerPrefs.DeleteKey("L4RZ");
        PlayerPrefs.DeleteKey("L5PX");
        PlayerPrefs.DeleteKey("L5PY");
        PlayerPrefs.DeleteKey("L5PZ");
        PlayerPrefs.DeleteKey("L5RX");
        PlayerPrefs.DeleteKey("L5RY");
        PlayerPrefs.DeleteKey("L5RZ");
        PlayerPrefs.DeleteKey("Day");
        // A won mission calls WinSave after the wipe. Otherwise the progress keys are deleted.
        if (!MissionCheck.Instance.Win)
        {
            PlayerPrefs.DeleteKey("scores");
            PlayerPrefs.DeleteKey("playerXP");
            PlayerPrefs.DeleteKey("playerLVL");
            MissionCheck.Instance.Win = false;
        } else
        {
            MissionCheck.Instance.WinSave();
        }

        foreach (ItemType item in System.Enum.GetValues(typeof(ItemType)))
        {
            ClearItem(item);
        }
        foreach (Slot item in System.Enum.GetValues(typeof(Slot)))
        {
            PlayerPrefs.DeleteKey(item.ToString());
        }
        foreach (Slot item in Slots.Keys)
        {
            PlayerPrefs.DeleteKey(item.ToString());
        }

        // Written back after the wipe so OpenTutor does not show the tutorial again.
        PlayerPrefs.SetString("tutor", "true");


        Debug.Log("DELETOOL");
        PlayerPrefs.SetInt("t", 1);
        // The reload runs from Update 0.7 seconds of unscaled time later.
        replayPending = true;
    }

    private void ClearItem(ItemType it)
    {
        // Same key format as SaveItem.
        PlayerPrefs.DeleteKey("item" + ((int)it).ToString());
    }

    public void SetPause(bool on)
    {
        if (on)
        {
            // A time scale of 0 halts FixedUpdate, scaled deltaTime and WaitForSeconds.
            Time.timeScale = 0;
            playerData.gameState = GameState.Pause;
            HideJOY();
        }
        else
        {
            Time.timeScale = 1f;
            playerData.gameState = GameState.Play;
            save.enabled = false;
            ShowJOY();
        }
    }
    #endregion

    public bool CanMakeBot()
    {
        // Both conditions are required: the flag set and the bot count under botMax.
        return doMakeBots && botNum < botMax;
    }
    private void LoadPartsOfMap()
    {
        for (int i = 0; i < PMapa.Length; i++)
        {
            // Key "Mapa1" hides PMapa[0], and "Mapa3" hides PMapa[2].
            if (PlayerPrefs.HasKey("Mapa" + (i + 1).ToString())) { PMapa[i].SetActive(false); }
        }
    }


    private void LoadStartingLoots()
    {
        // Equip reads the backpack entry, so the fists must be looted first.
        LootTheItem(ItemType.Fists);
        Equip(ItemType.Fists);
    }
    #region Base MonoBehaviour

    private void Awake()
    {
        playerData = GetComponent<PlayerData>();
        // playerController must be assigned before Awake, and a "Creator" object must exist in the
        // scene.
        playerController.playerData = playerData;
        creator = GameObject.Find("Creator").GetComponent<Creator>();
        creatorTr = GameObject.Find("Creator").GetComponent<Transform>();
    }

    int numclick = 0;

    private void Start()
    {
        numclick = 0;
        // Starting loots come before LoadAllItems, which then resyncs InventorySize.
        LoadStartingLoots();
        if (PlayerPrefs.GetInt("tutor_", 0) == 0) LoadMission();
        LoadAllItems();
        LoadPartsOfMap();
    }

    void FixedUpdate()
    {

        // Stats update at the physics rate, so they stop while the time scale is 0.
        playerData.UpdateStats();
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Pressing P adds 1,000,000 to scores.
            scores += 1000000;
        }
    }

    /// <summary>
    /// Shared between CreateItem's raycast and CreateObject's spawn point.
    /// </summary>
    RaycastHit hitInfo;

    /// <summary>
    /// Bridge index read by BtnBuild and set from outside this class.
    /// </summary>
    public int num;

    // Update is called once per frame
    void Update()
    {
        AgreessionControl();

        // Pending after Replay. Scaled time may be 0 then, so the delay uses unscaled time.
        if (replayPending)
        {
            replayTimer += Time.unscaledDeltaTime;
            if (replayTimer > 0.7f)
            {
                SceneManager.LoadScene("game");
                Time.timeScale = 1f;
                replayPending = false;
            }
        }
    }
#endregion

    public void btnshowads()
    {
        numclick++;
        // Show is called on the 3rd, 6th and 9th click, and so on.
        if (numclick % 3 == 0)
        {
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().Show();
        }
    }

}
