/*
 * Collectible that bobs and spins; when the object named FPSController enters its trigger, it adds
 * addMoney to that PlayerController's money, plays sndCoin and destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	private float _a;
	private float _y;

    
	public int addMoney;

	// Use this for initialization
	void Start () {
		
		_y = this.transform.position.y;
		transform.Rotate (90,0,0);

	}

	void OnTriggerEnter(Collider coll){
		if (coll.name == "FPSController") {
			coll.gameObject.GetComponent<PlayerController>().money+=addMoney;
		    coll.GetComponent<PlayerController>().UpdateScore();
            GameObject.Find("sndCoin").GetComponent<AudioSource>().Play();
            Destroy(this.gameObject);
		}

	}

	// Update is called once per frame
	void Update () {
		_a+=Time.deltaTime*2;
	    // The bob is centred on the start height and swings ±0.125 units, with one full cycle
	    // about every π seconds because _a grows by 2 per second.
	    transform.position = new Vector3(transform.position.x, _y+ Mathf.Sin(_a)*0.125f, transform.position.z);
		transform.Rotate (new  Vector3 (0f,0, 150f*Time.deltaTime));

	}
}
