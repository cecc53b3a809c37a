using UnityEngine;

public class BreakableRigidbody : MonoBehaviour {
    
    public float force;
    /// <summary>
    /// Called when this collider/rigidbody has begun touching another rigidbody/collider.
    /// </summary>


    void OnCollisionEnter(Collision coll)
    {
        // Only collisions with a relative speed above 1 unit per second get past this check.
        if (coll.relativeVelocity.magnitude > 1f)
        {
        }
    }

}
