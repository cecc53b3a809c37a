/*
 * Shows one object from players at a time, chosen by an index saved in PlayerPrefs under
 * "playernum", and lets change step that index while keeping it inside the array.
 */
using UnityEngine;

public class mag : MonoBehaviour
{
    public int selected;
    public GameObject[] players;
    // Use this for initialization
    void Start()
    {
        // GetInt gives 0, the first object, when no index has been saved yet.
        selected = PlayerPrefs.GetInt("playernum");
        foreach (GameObject item in players)
        {

            item.SetActive(false);
        }
        players[selected].SetActive(true);
    }

    public void change(int i)
    {
        // Subtracting i means change(1) steps back, e.g. 2 to 1; a result outside the array is
        // undone below, and the unchanged index is saved.
        selected -= i;
        if (selected >= 0 && selected <= players.Length - 1)
        {
            foreach (GameObject item in players)
            {

                item.SetActive(false);
            }

            players[selected].SetActive(true);
        }
        else
        {
            selected += i;

        }
        PlayerPrefs.SetInt("playernum", selected);


    }

    // Update is called once per frame
    void Update()
    {

    }
}
