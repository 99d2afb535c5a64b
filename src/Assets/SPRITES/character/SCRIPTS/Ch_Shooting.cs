using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.SPRITES.character.SCRIPTS
{
    /// <summary>
    /// The character's weapons at the weapon menu's indexes: 0 AK, 1 Glock, 2 shotgun, 3 sniper,
    /// 4 bazooka, 5 UZI. The character starts with the shotgun, which needs no unlock.
    /// </summary>
    public class Ch_Shooting : MonoBehaviour
    {
        private readonly Weapon[] weapons =
        {
            new WeaponAK(), new WeaponGlock(), new WeaponShootgun(), new WeaponSnipe(), new WeaponBazooka(), new WeaponUZI()
        };
        private byte current = 2;

        public Weapon CurrentWeapon => weapons[current];

        public void gunchange(byte index)
        {
            current = index;
        }
    }
}
