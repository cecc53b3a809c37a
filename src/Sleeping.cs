/*
 * Puts the player to sleep through GameController: it shows the sleeping text and both black
 * faders, moves the clock ahead, saves all items and starts offsave. WakeUp hides the text and
 * faders after sleepSeconds.
 */
using UnityEngine;
using System.Collections;

// On the bed.
public class Sleeping : MonoBehaviour
{
    public float sleepSeconds = 2f;

    public void Sleeeep()
    {
        GameController gc = GameController.Instance;
        gc.textSleeping.SetActive(true);
        gc.faderBlack1.enabled = true;
        gc.faderBlack2.enabled = true;
        // Moves the clock on to the next morning; the wrap adds one Day.
        gc.daynight.AddTime(gc.daynight.dayLength - gc.daynight.time + gc.daynight.morning);
        gc.SaveAllItems();
        gc.save.enabled = true;
        gc.StartCoroutine(gc.offsave());
        StartCoroutine(WakeUp());
    }

    IEnumerator WakeUp()
    {
        yield return new WaitForSeconds(sleepSeconds);
        GameController gc = GameController.Instance;
        gc.textSleeping.SetActive(false);
        gc.faderBlack1.enabled = false;
        gc.faderBlack2.enabled = false;
    }
}
