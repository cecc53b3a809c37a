/*
 * Pickup that checks every tenth frame whether pos is within 1 unit; if so it plays sndHealthPack,
 * adds addH to player's health capped at 1000, and destroys itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {

    public int addH;
	public Player player;
	public Transform pos;

	void Update(){
		if(Time.frameCount%10==0){
			if(Vector3.Distance(pos.position,this.transform.position)<1){
				NearPlayer();
			}		
		}

	}


	void NearPlayer(){
        GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
		player.health+=addH;
		if(player.health>1000)
		player.health=1000;
		Destroy(this.gameObject);


	}
}
