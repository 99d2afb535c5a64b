/*
 * Sets up the AK: 20 rounds by default, bullet speed 25, type 1, rate 0.2, the ak_shoot state, and
 * the AKUNLOCKED key.
 */
using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponAK : Weapon
    {
        public WeaponAK(int ammo =20)
        {
            this.NameUnlocked= "AKUNLOCKED";
            this.BulletSpeed = 25f;
            this.BulletType = 1;
            this.Ammo = ammo;
            this.Rate = 0.2f;
            this.State= States2.ak_shoot;

        }
    }
}
