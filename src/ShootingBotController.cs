/*
 * Runs an enemy bot as a state machine in Update: in state 0 it walks on its NavMeshAgent toward a
 * jittered point near FPSController and, when a ray toward the player hits a Player-tagged
 * collider, switches to state 1, where it stops, faces the player and fires at random until it
 * randomly walks again. GameController.botNum goes up on start and down on despawn or death. Death
 * spawns a ragdoll with the same material, drops a coin and destroys the bot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootingBotController : MonoBehaviour
{

    public int health;
    private Transform player;
    private Vector3 p_dv;
    private NavMeshAgent agent;
    public int state;

    public WeaponController weapons;
    public GameObject[] weaponsMesh;
    public GameObject coin;

    
    public Animation anim;
    public Animator animator;
    public Animator animatorW;
    public GameObject BotRagDoll;

    public GameObject sndDeath;

    public int botID;
    public bool isActive = true;

    public Material[] Shaders;
    public SkinnedMeshRenderer meshObj;
    int weaponIndex;

    // Use this for initialization
    void Start()
    {
        // A random material from Shaders is applied; Death later copies it onto the ragdoll.
        int r = Random.Range(0, Shaders.Length);
        meshObj.material = Shaders[r];
        GameObject.Find("GameController").GetComponent<GameController>().botNum++;
        player = GameObject.Find("FPSController").transform;
        agent = GetComponent<NavMeshAgent>();
        p_dv = Vector3.zero;
        state = 0;
        // weaponIndex selects which of the four weapon meshes the bot carries and which weapon it
        // returns to after firing.
        weaponIndex = Random.Range(0, 4);

    }


    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // State 0 reapplies the walking weapon, animator values and the Walking animation on
            // every frame it stays in this state.
            if (state == 0)
            {
                weapons.ChangeWeaponToZERO();
                weaponsMesh[weaponIndex].SetActive(true);


                animator.SetInteger("WeaponType_int", 0);
                animator.SetFloat("Speed_f", 0.6f);
                animatorW.SetInteger("WeaponType_int", 0);

                animator.SetBool("Shoot_b", false);
                animatorW.SetBool("Shoot_b", false);


                animator.Play("Walking");

                if (!agent.isActiveAndEnabled)
                {
                    agent.Resume();

                }

                
                if (agent.isActiveAndEnabled && agent.isOnNavMesh)
                {
                    agent.SetDestination(player.position + p_dv);
                }
               
               

                // The sight check runs every 10th frame within 15 units: the bot turns toward the
                // player, then casts a ray along its forward axis, so anything in between blocks
                // the switch to shooting.
                if (Vector3.Distance(transform.position, player.position) < 15f && Time.frameCount % 10 == 0)
                {
                   
                    transform.LookAt(player.position);
                  
                    // Keeping only the Y angle stops the bot from pitching or rolling when the
                    // player is higher or lower.
                    float newAngle = transform.rotation.eulerAngles.y;
                    transform.rotation = Quaternion.Euler(new Vector3(0, newAngle, 0));

                    RaycastHit hit;

                    Ray ray = new Ray(transform.position, transform.forward);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.tag == "Player")
                        {
                            state = 1;
                        }
                    }
                }

                // Every 80th frame the chase target shifts by a random offset of up to 3 units on
                // X and Z.
                if (Time.frameCount % 80 == 0)
                {
                    float s = 3;
                    p_dv = new Vector3(Random.Range(-1f, 1f) * s, 0, Random.Range(-1f, 1f) * s);
                }
            }
			


            if (state == 1)
            {
                animator.SetFloat("Speed_f", 0);

                agent.Stop();
               

                // Aiming runs every third frame; each time there is a 1 in 5 chance to fire and a
                // separate 1 in 30 chance to go back to walking.
                if (Time.frameCount % 3 == 0)
                {
                    transform.LookAt(player.position);
                    
                    float newAngle = transform.rotation.eulerAngles.y;
                    transform.rotation = Quaternion.Euler(new Vector3(0, newAngle, 0));

                    if (Random.Range(0, 5) == 1)
                    {
                        // The target point is jittered by up to 0.5 units on each axis so shots
                        // scatter around the player.
                        weapons.ArtTo(player.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f)));
                        weapons.Fire();

                        weaponsMesh[weaponIndex].SetActive(false);

                        // The weapon id in use picks the animator WeaponType_int: 0 gives 1, 1
                        // gives 2, 2 gives 9, 3 gives 4; other ids leave it unchanged. The weapon
                        // is then switched back to weaponIndex.
                        if (weapons.currentWeaponId == 0)
                        {
                            animator.SetInteger("WeaponType_int", 1);
                            animator.SetBool("Shoot_b", true);

                            animatorW.SetInteger("WeaponType_int", 1);
                            animatorW.SetBool("Shoot_b", true);

                        }

                        if (weapons.currentWeaponId== 1)
                        {
                            animator.SetInteger("WeaponType_int", 2);
                            animator.SetBool("Shoot_b", true);

                            animatorW.SetInteger("WeaponType_int", 2);
                            animatorW.SetBool("Shoot_b", true);

                        }

                        if (weapons.currentWeaponId == 2)
                        {
                            animator.SetInteger("WeaponType_int", 9);
                            animator.SetBool("Shoot_b", true);

                            animatorW.SetInteger("WeaponType_int", 9);
                            animatorW.SetBool("Shoot_b", true);

                        }

                        if (weapons.currentWeaponId == 3)
                        {
                            animator.SetInteger("WeaponType_int", 4);
                            animator.SetBool("Shoot_b", true);

                            animatorW.SetInteger("WeaponType_int", 4);
                            animatorW.SetBool("Shoot_b", true);

                        }

                        

                        weapons.ChangeWeaponTo(weaponIndex);

                    }

                    if (Random.Range(0, 30) == 1)
                    {
                        animator.SetFloat("Speed_f", 0.6f);
                       
                        state = 0;
                       agent.Resume();
                    }


                }

            }
            // State 2 has no behaviour of its own and turns into shooting at once.
            if (state == 2)
            {

                state = 1;
            }


            // Every 30th frame a bot more than 35 units from the player is removed and the bot
            // count lowered.
            if (Time.frameCount % 30 == 0 && Vector3.Distance(player.position, transform.position) > 35)
            {
                GameObject.Find("GameController").GetComponent<GameController>().botNum--;
                Destroy(gameObject);

            }
        }
    }

    public void Resume()
    {
    }

    public void Death()
    {
               
        // Random.Range(0, 5) > 1 holds for 2, 3 or 4, so the death sound plays about three times
        // in five.
        if (Random.Range(0, 5) > 1)
        {
            Instantiate(sndDeath, transform.position, Quaternion.Euler(Vector3.zero));
            Debug.LogError("ddddddddiiiiiiiiiiiiiiiieeee");
        }
        // isActive is cleared here, and Player.Update calls Death only while it is true, so botNum
        // is lowered once per death.
        GameObject.Find("GameController").GetComponent<GameController>().botNum--;
        isActive = false;
        DeathAction();
        // Destroy takes effect at the end of the frame, so the animator, agent and ragdoll steps
        // below still run.
        animator.SetBool("Death_b", true);
        if(agent.isActiveAndEnabled)agent.Stop();

        GameObject body=Instantiate(BotRagDoll,transform.position,Quaternion.Euler(new Vector3(Random.Range(-5f,5f),180,Random.Range(-5f,5f))));

        

        body.GetComponent<MaterialChanger>().ChandeMaterial(meshObj.material);
    }

    void DeathAction()
    {
        Instantiate(coin, transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(Vector3.zero));
        Debug.LogWarning("kill bot");
        Debug.LogWarning("delete bot");
        Destroy(gameObject);


    }
}
