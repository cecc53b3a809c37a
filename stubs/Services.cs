// Stand-ins for the ad and analytics services and the sky renderer. No ad is shown and no event is
// sent: each request is printed (and ads counted), so a run shows what the game asked for.
using System;
using UnityEngine;

public class GBNHZshow : MonoBehaviour
{
    public int requests;

    public void Show()
    {
        requests++;
        Console.WriteLine("Ad requested (none shown): " + requests);
    }
}

public class LANRIDORFlurry : MonoBehaviour
{
    public void pSetEventNameKeyVal(string eventName, string key, string value)
    {
        Console.WriteLine("Analytics event: " + eventName + " " + key + "=" + value);
    }
}

// The sky renderer; nothing is drawn.
public class Sky : MonoBehaviour { }

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get
            {
                T found = FindObjectOfType<T>();
                return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        public void EndLogEvent(string eventId) { Console.WriteLine("Analytics end event: " + eventId); }
    }
}
