using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    internal class WeaponShootgun : Weapon
    {
        /// <summary>
        /// This field hides the inherited IsUnlocked only inside this class; reads through Weapon
        /// still check PlayerPrefs under "NONE".
        /// </summary>
        bool IsUnlocked = true;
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
