/*
 * Base for weapon definitions: each subclass sets ammo, bullet speed and type, fire rate, an
 * animation state and the PlayerPrefs key that marks it unlocked. The unlock flag is read from
 * PlayerPrefs once and cached in a nullable field, and Unlock writes the key and the cache
 * together.
 */
using UnityEngine;

namespace Assets.Scripts.Weapon
{
    public abstract class Weapon
    {
        public int Ammo;
        /// <summary>
        /// Null until the first read, then the cached unlock flag.
        /// </summary>
        private bool? isUnlocked;

        public float BulletSpeed;

        public int BulletType;

        public void Unlock()
        {
            PlayerPrefs.SetInt(this.NameUnlocked, 1);
            this.isUnlocked=true;
        }

        public virtual bool IsUnlocked
        {
            get
            {
                return CheckUnlocked();
            }
            private set
            {
                this.isUnlocked=value;
            }
        }

      
        /// <summary>
        /// Any stored value other than 0 counts as unlocked, and a missing key reads as 0. After
        /// caching, PlayerPrefs changes made elsewhere are not seen.
        /// </summary>
        private bool CheckUnlocked()
        {
            if (!this.isUnlocked.HasValue)
            {
                if (PlayerPrefs.GetInt(this.NameUnlocked)== 0)
                {
                    this.isUnlocked = false;
                }
                else
                {
                    this.isUnlocked=true;
                }
            }
            return this.isUnlocked.Value;
        }
        public string NameUnlocked
        {
            get;
            protected set;
        }
        public float Rate
        {
            get;
            set;
        }
        public States2 State
        {
            get;
            protected set;
        }
    }


}
