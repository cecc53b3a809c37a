/*
 * Explosive that spawns its effect and sound, damages Player components on objects tagged Player
 * or Animal within radius, then destroys itself. It explodes after delay seconds, or at once on
 * any collision when isBullet is set. PlayerBullet hits also make tank rigidbodies non-kinematic
 * and make Helic objects fall, setting them on fire and turning off their movement and firing
 * scripts.
 */
using UnityEngine;
using System.Collections;

public class WGranade : MonoBehaviour {

	public GameObject postEffect;
	public float delay;
	public float radius;
	public float energy;

	public bool isBullet;

	public GameObject explSnd;
	public bool byPlayer;

	void Start () {
		StartCoroutine ("Action");
	
	}

	IEnumerator Action(){
		// Explossion destroys the object, so whichever comes first, the timer or a bullet
		// collision, triggers the only explosion.
		yield return new WaitForSeconds (delay);
		Explossion ();
	}

	void Explossion(){
		Instantiate (postEffect, transform.position, Quaternion.Euler (Vector3.zero));
		Instantiate (explSnd, transform.position, Quaternion.Euler (Vector3.zero));
		//LOOKING PLAYER
		GameObject[] go = GameObject.FindGameObjectsWithTag ("Player");
		foreach(GameObject gg in go){
			float dist = Vector3.Distance(transform.position,gg.transform.position);
			if(dist<radius){
				// Damage falls off linearly inside radius: at 2 units with radius 5 and energy 10
				// it deals (5-2)×10 = 30.
				int d = (int)((radius-dist)*energy);
				gg.GetComponent<Player>().health-=d;
			}
		}
		//LOOKING ANIMAL
		GameObject[] got = GameObject.FindGameObjectsWithTag ("Animal");
		foreach(GameObject ggt in got){
			float dist = Vector3.Distance(transform.position,ggt.transform.position);
			if(dist<radius){
				int d = (int)((radius-dist)*energy);
				ggt.GetComponent<Player>().health-=d;
			}
		}

		Destroy 	(this.gameObject);



	}

    void OnCollisionEnter(Collision coll)
    {
        if (isBullet) Explossion();
        if (transform.tag == "PlayerBullet" && coll.gameObject.tag == "tank")
        {
            coll.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        if (transform.tag == "PlayerBullet" && coll.gameObject.tag == "Helic")
        {
            coll.gameObject.GetComponent<Rigidbody>().useGravity = true;
            // Random.Range(1, 5) is drawn again at every loop test, so the number of fires varies
            // and is at most 4.
            for (int i = 0; i < Random.Range(1, 5); i++)
            {
                GameObject fire = Instantiate(Resources.Load("Fx_fire"), coll.gameObject.transform.position + new Vector3(Random.Range(0, 5), 0, Random.Range(-5, 5)), Quaternion.identity) as GameObject;
                fire.transform.parent = coll.gameObject.transform;
            }
            coll.gameObject.GetComponent<helicmove>().enabled = false;
            coll.gameObject.GetComponentInChildren<helicfire>().enabled = false;


        }

    }

}
