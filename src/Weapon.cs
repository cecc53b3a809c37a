using UnityEngine;

public class Weapon : MonoBehaviour
{
    public int bulletsInMag;
    // Spare magazines.
    public int bulletsMag;
    public int bulletsMagSize;
    public bool canFire = true;
    public GameObject bullet;
    public float speed;

    // Moves one spare magazine into the weapon.
    public void WeaponRechargeNow()
    {
        if (bulletsMag > 0)
        {
            bulletsMag--;
            bulletsInMag = bulletsMagSize;
        }
    }
}
