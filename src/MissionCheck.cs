/*
 * Sets itself as Instance in Awake, and WinSave copies GameController's scores, XP and level into
 * PlayerPrefs under fixed keys.
 */
using UnityEngine;

public class MissionCheck : MonoBehaviour
{
    public static MissionCheck Instance;

    public bool Win;

    void Awake()
    {
        Instance = this;
    }

    // Writes the progress back after Replay's wipe.
    public void WinSave()
    {
        PlayerPrefs.SetInt("scores", GameController.Instance.scores);
        PlayerPrefs.SetInt("playerXP", GameController.Instance.playerXP);
        PlayerPrefs.SetInt("playerLVL", GameController.Instance.playerLVL);
    }
}
