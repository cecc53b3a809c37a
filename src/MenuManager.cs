/*
 * Drives the menu: on start it opens the level panel instead of the main one when param_level is
 * 1, loads saved progress from PlayerPrefs into playerInfo and paints each level button as locked,
 * next or starred. LoadLevel and LoadSurvival save playerInfo before loading the game scene.
 * Panels are shown or hidden by moving them on or off screen, not by disabling them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MenuManager : MonoBehaviour
{
    public RectTransform MainMenu;
    public RectTransform LevelMenu;


    public Sprite blocked;
    public Sprite[] star;
    public GameObject[] lvlButton;
    public GameObject textLoading;
    
    [System.Serializable]
    public struct PlayerData
    {
        public int LevelCurrent;
        public int LevelEnded;
        public int LevelMax;
        public int Score;
        public int GAMEMODE;

    }

    public PlayerData playerInfo;

    void Start()
    {
        HidePanel(LevelMenu);
        // The flag is one-shot: it is reset to 0 so later visits open on the main menu again.
        if (PlayerPrefs.HasKey("param_level") && PlayerPrefs.GetInt("param_level")==1)
        {
            ShowPanel(LevelMenu);
            HidePanel(MainMenu);
            PlayerPrefs.SetInt("param_level", 0);
        }

        LoadPlayerData();
        UpdateStars(lvlButton.Length);
    }


    void LoadPlayerData()
    {
        if(PlayerPrefs.HasKey("LevelCurrent"))
            playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");

        // LevelEnded defaults to 0 when absent, so on a first run only the button at index 0 is
        // unlocked and LoadLevel accepts IDs up to 1.
        if (PlayerPrefs.HasKey("LevelEnded"))
            playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");

        else
            playerInfo.LevelEnded = 0;  

        if(PlayerPrefs.HasKey("Score"))
            playerInfo.Score = PlayerPrefs.GetInt("Score");


        if (PlayerPrefs.HasKey("GAMEMODE"))
            playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");

    }

    public void SetGameMode(int mode)
    {
        playerInfo.GAMEMODE = mode;
    }


    void SavePlayerData()
    {
        PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
        PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
        PlayerPrefs.SetInt("Score", playerInfo.Score);
        PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);

    }


    public void ShowPanel(RectTransform panelRect)
    {
        // Used to slide the menu panel onto the screen
        panelRect.anchoredPosition = new Vector2(0, 0);
    }

    public void HidePanel(RectTransform panelRect)
    {
        // Used to slide the menu panel off the screen
        panelRect.anchoredPosition = new Vector2(Screen.width * 2, 0);
    }

    public void LoadLevel(int levelID)
    {
        // A level loads only if it is at most one past the last finished level and not above
        // LevelMax; with LevelEnded 3 and LevelMax 10, IDs up to 4 load and 5 does nothing.
        if(levelID <= playerInfo.LevelEnded + 1 && levelID <= playerInfo.LevelMax)
        {
            playerInfo.LevelCurrent = levelID;
            SavePlayerData();
            textLoading.GetComponent<Text>().enabled = true;
            Debug.Log("Level " + levelID + " loaded");
            Application.LoadLevel("game");
        }

    }

    public void LoadSurvival()
    {
        Debug.Log("SURVIVAL MODE ACTIVATED");
        // Survival mode is stored as level 10 in LevelCurrent.
        playerInfo.LevelCurrent = 10;
        SavePlayerData();
        textLoading.GetComponent<Text>().enabled = true;
        Application.LoadLevel("game");

    }


    void UpdateStars(int n)
    {
        for(int i = 0; i < n; i++)
        {
            // Button i is locked when its index is past LevelEnded or at or above LevelMax; the
            // button at index LevelEnded is the next to play and gets star[0]; earlier ones show
            // their saved star count.
            if(i > playerInfo.LevelEnded || playerInfo.LevelMax<=i)
            {
                lvlButton[i].transform.FindChild("Image").
                    GetComponent<Image>().sprite = star[4];
                lvlButton[i].transform.FindChild("Number").gameObject.SetActive(false);
                lvlButton[i].GetComponent<Image>().sprite = blocked;

            }
            else if(i == playerInfo.LevelEnded)
            {
                lvlButton[i].transform.FindChild("Image").
                    GetComponent<Image>().sprite = star[0];
            }
            else
            {
                int starsCount = 0;
                // Saved stars are keyed by 1-based level, so button index 2 reads key lvl3; counts
                // outside 0 to 3 leave the sprite unchanged.
                string level = "lvl" + (i + 1);

                if (PlayerPrefs.HasKey(level))
                    starsCount = PlayerPrefs.GetInt(level);

                if(starsCount >= 0 && starsCount < 4)
                {

                    lvlButton[i].transform.FindChild("Image").
                     GetComponent<Image>().sprite = star[starsCount];

                }



            }
        }
    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
