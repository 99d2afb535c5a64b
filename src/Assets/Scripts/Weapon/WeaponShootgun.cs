using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponShootgun : Weapon
    {
        /// <summary>
        /// The shotgun needs no unlock, so IsUnlocked is true however it is read.
        /// </summary>
        public override bool IsUnlocked => true;
        public WeaponShootgun(int ammo =20)
        {
            this.NameUnlocked= "NONE";
            this.BulletSpeed = 50f;
                      this.BulletType = 3;
            this.Ammo = ammo;
            this.Rate = 1.2f;
            this.State= States2.shotgun_shoot;

        }
    }
}
