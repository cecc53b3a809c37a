/*
 * Holds health for the player or a bot, sets starting health (100 for bots, 10000 otherwise), and
 * each frame clamps health at 0 and calls Death on the matching controller while it is still
 * active.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	
	public bool isBot;
	public int health;


	void Start () {
		if(isBot)health = 100; else health = 10000;


	}

	public void SetActive(bool on){
       
		if(isBot){
            GetComponent<ShootingBotController>().isActive = on;
			GetComponent<ShootingBotController>().Resume();

		}
			
		else
            GetComponent<PlayerController>().isActive = on;

	}

	void Update () {
		if (isBot) {
			if (health <= 0) {
				health = 0;
				if(GetComponent<ShootingBotController>().isActive)GetComponent<ShootingBotController>().Death();
			}

		}
		else {
			if (health <= 0) {
				health = 0;
                if(GetComponent<PlayerController>().isActive)GetComponent<PlayerController>().Death();
			}

		}
		
	}
}
