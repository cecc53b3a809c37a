/*
 * Moves the assigned Sky to this camera's position before each cull, and disables itself on enable
 * when no Sky is assigned.
 */
using UnityEngine;

public class SkyCamera : MonoBehaviour
{
    public Sky sky;

    protected void OnEnable()
    {
        if (!sky)
        {
            Debug.LogError("Sky instance reference not set. Disabling script.");
            this.enabled = false;
        }
    }

    protected void OnPreCull()
    {
        sky.transform.position = transform.position;
    }
}
