/*
 * Sets up the sniper rifle: 20 rounds by default, bullet speed 40, type 4, rate 1, the snipe_shoot
 * state, and the SNIPEUNLOCKED key.
 */
using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponSnipe : Weapon
    {
        public WeaponSnipe(int ammo =20)
        {
            this.NameUnlocked= "SNIPEUNLOCKED";
            this.BulletSpeed = 40f;
                      this.BulletType = 4;
            this.Ammo = ammo;
            this.Rate = 1f;
            this.State= States2.snipe_shoot;

        }
    }
}
