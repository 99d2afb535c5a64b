/*
 * Sets up the bazooka: 999 rounds by default, bullet speed 25, type 1, rate 4, the chill state,
 * and the BAZOOKAUNLOCKED key.
 */
using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponBazooka : Weapon
    {
        public WeaponBazooka(int ammo =999)
        {
            this.NameUnlocked= "BAZOOKAUNLOCKED";
            this.BulletSpeed = 25f;
                        this.BulletType = 1;
            this.Ammo = ammo;
            this.Rate = 4f;
            this.State= States2.chill;

        }
    }
}
