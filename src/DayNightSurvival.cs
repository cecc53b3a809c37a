using UnityEngine;

public class DayNightSurvival : MonoBehaviour
{
    public float time;
    public float dayLength = 240f;
    // Time of day where a new morning starts.
    public float morning = 60f;

    // A full day wraps the clock and adds one to GameController.Day.
    public void AddTime(float t)
    {
        time += t;
        while (time >= dayLength)
        {
            time -= dayLength;
            GameController.Instance.Day++;
        }
    }

    void Update()
    {
        AddTime(Time.deltaTime);
    }
}
