/*
 * Sets up the UZI: 20 rounds by default, bullet speed 20, type 5, rate 0.15, the uzi_shoot state,
 * and the UZIUNLOCKED key.
 */
using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponUZI : Weapon
    {
        public WeaponUZI(int ammo =20)
        {
            this.NameUnlocked= "UZIUNLOCKED";
            this.Ammo = ammo;
            this.BulletSpeed = 20f;
            this.BulletType = 5;
            this.Rate = 0.15f;
            this.State= States2.uzi_shoot;

        }
    }
}
