/*
 * Shows a weapon selection panel that hides the buttons of locked weapons and nearly stops time
 * while it is open. Awake reveals each unlocked button from PlayerPrefs and finds the Ch_Shooting
 * on the Player-tagged object. It then attaches Open and Close to the open and close actions of
 * the shared input. Open switches input into weapon-menu mode. A button click picks a weapon
 * through Weap, which closes the panel and hands input back to PlayerInputManager.
 */
using Assets.InputSystem;
using Assets.Scripts.Weapon;
using UnityEngine;

namespace Assets.SPRITES.character.SCRIPTS
{
    public class WeapMenu : MonoBehaviour
    {
        public GameObject butak;
        public GameObject butglock;
        public GameObject butsnipe;
        public GameObject butbazooka;
        public GameObject butuzi;
        private Ch_Shooting ch_s;
        public GameObject WeaponMenu;

        /// <summary>
        /// The handlers attach to whichever Input instance PlayerInputManager holds at the moment
        /// Awake runs.
        /// </summary>
        void Awake()
        {
            this.EnableAK();
            this.EnableGlock();
            this.EnableSnipe();
            this.EnableBazooka();
            this.EnableUzi();

            ch_s = GameObject.FindGameObjectWithTag("Player").GetComponent<Ch_Shooting>();

            PlayerInputManager.PlayerInput.Player.OpenWeaponsMenu.performed +=
                context => Open();

            PlayerInputManager.PlayerInput.WeapMenu.Close.performed +=
                context => Close();

            
        }
        void Open()
        {
            PlayerInputManager.OpenWeapMenu();

            WeaponMenu.SetActive(true);//открывает оружйное меню
            // Scales time to one percent of normal; Close puts it back to 1.
            Time.timeScale = 0.01f;//приостановка игры
        }
        /// <summary>
        /// The activeSelf check makes a close action do nothing when the panel is already hidden.
        /// </summary>
        void Close()
        {
            //проверка:есть ли активное оружейное меню
            if (WeaponMenu.activeSelf)
            {
                WeaponMenu.SetActive(false);//прекратит существование оружейного меню
                Time.timeScale = 1;// продолжит игру
                
                PlayerInputManager.CloseWeapMenu();
            }
        }
  // клики по кнопкам установки оружия
        public void Weap1()
        {
            // Each WeapN handler passes N minus 1 as the index given to gunchange.
            Weap( 0);
        }
        public void Weap2()
        {
            Weap(1);
        }
         public void Weap3()
        {
           Weap(2);
        }
        public void Weap4()
        {
            Weap(3);
        }
        public void Weap5()
        {
            Weap(4);
        }
         public void Weap6()
        {
            Weap(5);
        }

       /// <summary>
       /// When Awake found no Ch_Shooting, the weapon is not changed but the menu still closes.
       /// </summary>
       private void Weap(byte index)
       {
            if (ch_s != null)
                ch_s.gunchange(index);
            Close();//выход из оружейного меню
       }


        public void EnableAK()
        {
            EnableWeapon("AKUNLOCKED", butak);
        }

        public void EnableGlock()
        {
            EnableWeapon("GLOCKUNLOCKED", butglock);
        }

        public void EnableSnipe()
        {
            EnableWeapon("SNIPEUNLOCKED", butsnipe);
        }

        public void EnableBazooka()
        {
            EnableWeapon("BAZOOKAUNLOCKED", butbazooka);
        }

        public void EnableUzi()
        {
            EnableWeapon("UZIUNLOCKED", butuzi);
        }

        /// <summary>
        /// This only ever shows a button. A key that is missing (read as 0) or stored as anything
        /// but 1 leaves the button as it was set in the scene.
        /// </summary>
        void EnableWeapon(string key, GameObject button)
        {
            if (PlayerPrefs.GetInt(key) == 1){
                button.SetActive(true);
            }
        }
    }
}
