/*
 * Sets up the Glock: 20 rounds by default, bullet speed 20, type 1, rate 0.4, the glock_shoot
 * state, and the GLOCKUNLOCKED key.
 */
using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponGlock : Weapon
    {
        public WeaponGlock(int ammo =20)
        {
            this.NameUnlocked= "GLOCKUNLOCKED";
            this.BulletSpeed = 20f;
                        this.BulletType = 1;
            this.Ammo = ammo;
            this.Rate = 0.4f;
            this.State= States2.glock_shoot;

        }
    }
}
