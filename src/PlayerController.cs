/*
 * Controls the first-person player: on start it shows the mesh chosen by the playernum preference,
 * restores built bridges from PlayerPrefs and enables the quest trigger points. Trigger contacts
 * drive the game flow: Respawn calls BtnSleep, Portal wins, Quest posts a journal hint, and
 * Creator offers the build-bridge button while the backpack holds a bridge item. Win and Lose show
 * their screen and freeze the game; Death, reached from Player, ends in Lose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerController : MonoBehaviour
{
    public AudioSource getHitSound;


    public bool isActive;
	public int money;

	public Text[] wtxt;
	private WeaponController wc;
    public PlayerData playerData;


    private bool Water;
    public float weight;
    public FirstPersonController fps;

    public bool inboat;

    public float timer;
   
    
    public GameObject[] meshs;
    public Material[] Materials;
    int selected;
    public Transform resp;

    void Start()
    {
        isActive = true;
        wc = GetComponent<WeaponController>();
        // selected indexes both meshs and Materials, so both arrays need more entries than the
        // stored playernum; for a nonzero choice mesh 0 is also enabled and given the same
        // material.
        selected = PlayerPrefs.GetInt("playernum", 0);

        if (selected > 0)
        {
            meshs[selected].SetActive(true);
            meshs[selected].GetComponent<SkinnedMeshRenderer>().sharedMaterial = Materials[selected];
            meshs[0].SetActive(true);
            meshs[0].GetComponent<SkinnedMeshRenderer>().sharedMaterial = Materials[selected];
        }
        else
        {
            meshs[0].SetActive(true);
            meshs[0].GetComponent<SkinnedMeshRenderer>().sharedMaterial = Materials[0];
        }

        switch (selected)
        {
            case 0:
                meshs[0].SetActive(true);
                break;
            default:
                break;
        }


        for (int i = 0; i < GameController.Instance.bridges.Length; i++)
        {
            // A bridge counts as built when its bridgeN key is nonzero: built ones get a collider
            // and materials[1], unbuilt ones no collider and materials[0]. That material is later
            // compared by name to tell whether a bridge still needs building.
            if (PlayerPrefs.GetInt("bridge" + i, 0) == 0)
            {
                GameController.Instance.bridges[i].GetComponent<MeshCollider>().enabled = false;
                GameController.Instance.bridges[i].GetComponent<MeshRenderer>().sharedMaterial = GameController.Instance.materials[0];
            }
            else
            {
                GameController.Instance.bridges[i].GetComponent<MeshCollider>().enabled = true;
                GameController.Instance.bridges[i].GetComponent<MeshRenderer>().sharedMaterial = GameController.Instance.materials[1];
            }
        }

        foreach (var item in GameController.Instance.questpoints)
        {
            // Quest points keep their trigger collider but are invisible.
            item.GetComponent<BoxCollider>().enabled = true;
            item.GetComponent<MeshRenderer>().enabled = false;
        }

    }

    public void GetHit(int damage)
    {
        getHitSound.Play();
        playerData.ChangeHealth(-damage);
    }

    public void UpdMissionGUI()
    {
    }

    public void UpdateScore()
    {
    }

    IEnumerator UpdateWGUIALL()
    {
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < 7; i++)
        {
            // Shows the loaded rounds over the total reserve, e.g. 5 loaded with 3 magazines of 30
            // shows 5/90; the loop assumes at least seven weapons and seven labels.
            wtxt[i].text = wc.weapons[i].bulletsInMag.ToString() + "/" + (wc.weapons[i].bulletsMag * wc.weapons[i].bulletsMagSize).ToString();
        }
    }

    public void UpdateWGUI()
    {
        wtxt[wc.currentWeaponId].text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString() + "/" + (wc.weapons[wc.currentWeaponId].bulletsMag * wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();
    }

    void Update()
    {

        // Mission GUI and water checks run only every 20th frame, while the hint timer counts down
        // every frame.
        if (Time.frameCount % 20 == 0)
        {
            UpdateMissionGUI();
            WaterSlowUpd();

        }

        timer -= Time.deltaTime;


    }

    public void UpdateMissionGUI()
    {
    }

    public void Death()
    {
        isActive = false;
        // The score needed for a new life is 500 plus 200 per full 200 scores, e.g. 450 scores
        // gives 500 + 200×2 = 900.
        GameController.Instance.scoresToNewLife = 500 + 200 * ((int)(GameController.Instance.scores / 200f));
        GameController.Instance.textToNewLife.text = GameController.Instance.scoresToNewLife.ToString();
        Debug.LogWarning("YOU DIE!");
        GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.EndLogEvent("timed-event");
        Lose();
    }

    public void HideGameGUI()
    {

        GameObject.Find("Game").SetActive(false);
    }

    public void Win()
    {
        isActive = false;
        MissionCheck.Instance.Win = true;
        Debug.LogWarning("YOU WIN!");
        GameController.Instance.ScreenWin.SetActive(true);
        GameController.Instance.HideJOY();
     
        // A timeScale of 0 halts time-scaled movement and WaitForSeconds coroutines until
        // something sets it back.
        Time.timeScale = 0;
    }

    public void Lose()
    {
        isActive = false;
        Debug.LogWarning("YOU LOSE!");
        GameController.Instance.ScreenLose.SetActive(true);
        GameController.Instance.HideJOY();
       
        Time.timeScale = 0;
    }
    
	public void StopAll()
	{
	}

	public void StartAll()
	{
	}


    public void WaterSlowUpd()
    {
    }

    public void OnTriggerEnter(Collider Coll)
    {
        if (Coll.CompareTag("Respawn"))
        {


            GameController.Instance.BtnSleep();
        }

        if (Coll.CompareTag("Portal"))
        {
            Win();
        }

       

     

        if (Coll.CompareTag("Quest"))
        { 
            // The trigger's name must parse as an integer, which selects the bridge; ToInt32
            // throws otherwise.
            GameController.Instance.num = System.Convert.ToInt32(Coll.name);
            Material bridgeMaterial = GameController.Instance.bridges[GameController.Instance.num].GetComponent<MeshRenderer>().sharedMaterial;
          
            if (bridgeMaterial.name == GameController.Instance.materials[0].name)
            {
                // timer limits the hint to once per 5 seconds, since Update counts it down and
                // only a negative value lets the message through.
                if (timer < 0)
                {
                    GameController.Instance.lootJournal.AddText("I need to create bridge to go further", true);
                    
                    timer = 5;
                    
                }
                
               
            }
        }
        if (Coll.CompareTag("Creator"))
        {
            GameController.Instance.num = System.Convert.ToInt32(Coll.name);
            Material bridgeMaterial = GameController.Instance.bridges[GameController.Instance.num].GetComponent<MeshRenderer>().sharedMaterial;
          
            if (bridgeMaterial.name == GameController.Instance.materials[0].name)
            {
                // Checking ContainsKey first avoids a KeyNotFoundException when the backpack has
                // never held a bridge.
                if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.bridge) && InventoryBackpack.Instance.itemsDictionary[ItemType.bridge].count > 0)
                {
                    GameController.Instance.buttonbuildbridge.SetActive(true);
                }

            }
        }

    }

    public void OnTriggerExit(Collider Coll)
    {
        // Leaving a Creator trigger hides the build button again.
        if (GameController.Instance.buttonbuildbridge.activeSelf && Coll.CompareTag("Creator"))
        {
            GameController.Instance.buttonbuildbridge.SetActive(false);
        }
    }
}
