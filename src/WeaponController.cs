/*
 * Activates only the chosen weapon's object, fires the current weapon and closes the inventory
 * panels. Fire spends one bullet per shot and reloads from a spare magazine when the weapon is
 * empty. It then launches a copy of the bullet prefab toward the last point given to ArtTo, or
 * along the weapon's forward direction if no point was given.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public Weapon[] weapons;
    public int currentWeaponId;

    [Header("GUI")]
    public GameObject playingPanel;
    public GameObject BoxPanel;
    public GameObject inventoryPanel;

    private Vector3 aim;
    private bool hasAim;

    public void ChangeWeaponTo(int id)
    {
        currentWeaponId = id;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].gameObject.SetActive(i == id);
        }
    }

    // Weapon items are numbered 0-11, the same as the weapons array.
    public void ChangeWeaponTo(ItemType type)
    {
        ChangeWeaponTo((int)type);
    }

    public void ChangeWeaponToZERO()
    {
        ChangeWeaponTo(0);
    }

    public void ArtTo(Vector3 target)
    {
        aim = target;
        hasAim = true;
    }

    public void Fire()
    {
        Weapon w = weapons[currentWeaponId];
        if (!w.canFire) return;
        // For example, with bulletsInMag 0 and bulletsMag 2, the weapon reloads to bulletsMagSize
        // and fires. With bulletsMag 0, canFire turns false, and nothing in this class sets it
        // back to true.
        if (w.bulletsInMag == 0)
        {
            w.WeaponRechargeNow();
            if (w.bulletsInMag == 0)
            {
                w.canFire = false;
                return;
            }
        }
        w.bulletsInMag--;

        // Melee weapons may have no bullet, or a bullet without a Rigidbody.
        if (w.bullet == null) return;
        GameObject b = Instantiate(w.bullet, w.transform.position, w.transform.rotation);
        Rigidbody rb = b.GetComponent<Rigidbody>();
        if (rb == null) return;
        // hasAim is never cleared, so once ArtTo has been called every later shot heads for the
        // most recent aim point.
        if (hasAim)
        {
            rb.velocity = (aim - w.transform.position).normalized * w.speed;
        }
        else
        {
            rb.velocity = w.transform.forward * w.speed;
        }
    }

    public void CloseInventory()
    {
        inventoryPanel.SetActive(false);
        BoxPanel.SetActive(false);
        playingPanel.SetActive(true);
        GameController.Instance.SetPause(false);
    }
}
