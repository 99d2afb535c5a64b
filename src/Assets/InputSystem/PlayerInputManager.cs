/*
 * Holds one shared Input instance and switches which of its action maps are live, so each mode
 * (general, on foot, car, dialog, note, Domofon, weapon menu, mini-game, menu, loading) gets its
 * own controls. Every mode method first disables the whole instance and then enables only its own
 * maps, so modes never stack. The stage field records the last mode entered so CloseMenu can
 * rebuild it. The stageGame field records whether play was on foot or in the car, so the overlay
 * close methods return to the right gameplay mode. Restart replaces the instance, so anything
 * subscribed to actions of the old one must subscribe again on the new one.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace Assets.InputSystem
{
    public static class PlayerInputManager
    {
        /// <summary>
        /// Last mode entered, or -1 when none is active: 0 general, 1 dialog, 2 weapon menu, 3
        /// note, 4 Domofon, 5 mini-game, 6 on foot, 7 car.
        /// </summary>
        private static int stage = -1;
        /// <summary>
        /// Gameplay mode to return to after an overlay: 0 on foot, 1 car, -1 unset. Only
        /// PlayerLevel, CarLevel and Disable change it, so it survives dialogs, notes and menus
        /// opened in between.
        /// </summary>
        private static int stageGame = -1;
        /// <summary>
        /// Created on first use of the class; every other member reaches the maps through this
        /// property.
        /// </summary>
        public static Input PlayerInput
        {
            get;
            set;
        }=new Input();

        /// <summary>
        /// Disposes the current instance before replacing it; stage and stageGame keep their
        /// values.
        /// </summary>
        public static void Restart()
        {
            PlayerInput.Dispose();
            PlayerInput = new Input();
        }

        public static void GeneralLevel(){
            stage = 0;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
        }

        /// <summary>
        /// Leaves stage and stageGame unchanged; only the Load map stays on.
        /// </summary>
        public static void OpenLoad(){
            PlayerInput.Disable();
            PlayerInput.Load.Enable();
        }

        public static void OpenDialog()
        {
            stage = 1;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.DialogCutscene.Enable();
            PlayerInput.Console.Enable();
        }

        /// <summary>
        /// General is not enabled here, so only WeapMenu and Console actions respond while the
        /// weapon menu is open.
        /// </summary>
        public static void OpenWeapMenu(){
            stage = 2;
            PlayerInput.Disable();
            PlayerInput.WeapMenu.Enable();
            PlayerInput.Console.Enable();
        }

        public static void OpenNote(){
            stage = 3;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Note.Enable();
            PlayerInput.Console.Enable();
        }

        public static void OpenDomofon(){
            stage=4;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Domofon.Enable();
            PlayerInput.Console.Enable();
        }

        public static void MiniGameLevel(){
            stage =5;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.MiniGame.Enable();
            PlayerInput.Console.Enable();
        }

        /// <summary>
        /// Turns off every map and clears both return markers, so later close calls re-enable
        /// nothing.
        /// </summary>
        public static void Disable(){
            stage = -1;
            stageGame= -1;
            PlayerInput.Disable();
        }

        /// <summary>
        /// Sets stageGame as well as stage, so overlays opened later return here when they close.
        /// </summary>
        public static void PlayerLevel(){
            stage = 6;
            stageGame =0;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Player.Enable();
            PlayerInput.Console.Enable();
        }

        public static void CarLevel(){
            stage = 7;
            stageGame =1;
            PlayerInput.Disable();
            PlayerInput.General.Enable();
            PlayerInput.Car.Enable();
            PlayerInput.Console.Enable();
        }

        /// <summary>
        /// Leaves stage untouched, so it still holds the mode that CloseMenu should restore.
        /// </summary>
        public static void OpenMenu()
        {
            PlayerInput.Disable();
            PlayerInput.General.Disable();
            PlayerInput.Menu.Enable();
            PlayerInput.Console.Enable();
        }

        /// <summary>
        /// Acts only while the Menu map is on, then re-enters the mode stored in stage. For
        /// example, with the menu opened in the car, stage is 7 and CarLevel runs. With stage -1,
        /// as after Disable, all maps stay off.
        /// </summary>
        public static void CloseMenu()
        {
            if (PlayerInput.Menu.enabled)
            {
                PlayerInput.Disable();

                if (stage == 6)
                {
                    PlayerLevel();
                    return;
                }if (stage == 7)
                {
                    CarLevel();
                    return;
                }
                if (stage == 0)
                {
                    GeneralLevel();
                    return;
                }
                if (stage == 1)
                {
                    OpenDialog();
                    return;
                }
                if (stage == 2)
                {
                    OpenWeapMenu();
                    return;
                }
               if (stage == 3)
                {
                    OpenNote();
                    return;
                }
               if (stage == 4)
                {
                    OpenDomofon();
                    return;
                }
               if (stage == 5)
                {
                    MiniGameLevel();
                    return;
                }
                
            }

        }
        /// <summary>
        /// Returns to on-foot or car mode according to stageGame. When stageGame is -1, only the
        /// Note map is switched off and the other maps stay as they were.
        /// </summary>
        public static void CloseNote()
        {
            if (PlayerInput.Note.enabled)
            {
                PlayerInput.Note.Disable();

                if (stageGame == 0)
                {
                    PlayerLevel();
                    return;
                }
                if (stageGame == 1)
                {
                    CarLevel();
                    return;
                }

            }

        }

        /// <summary>
        /// Runs without checking whether DialogCutscene is enabled, then returns according to
        /// stageGame, as CloseNote does.
        /// </summary>
        public static void CloseDialog()
        {
            PlayerInput.DialogCutscene.Disable();


            if (stageGame == 0)
            {
                PlayerLevel();
                return;
            }
            if (stageGame == 1)
            {
                CarLevel();
                return;
            }

            

        }

        public static void CloseDomofon()
        {
            if (PlayerInput.Domofon.enabled)
            {
                PlayerInput.Domofon.Disable();

                if (stageGame == 0)
                {
                    PlayerLevel();
                    return;
                }
                if (stageGame == 1)
                {
                    CarLevel();
                    return;
                }

            }
        }

        /// <summary>
        /// Called by WeapMenu after it hides its panel; does nothing unless the WeapMenu map is on.
        /// </summary>
        public static void CloseWeapMenu()
        {
           if (PlayerInput.WeapMenu.enabled)
            {
                PlayerInput.WeapMenu.Disable();
                if (stageGame==0)
                {
                    PlayerLevel();
                    return;
                }
                if (stageGame==1)
                {
                    CarLevel();
                    return;
                }
            }
           
        }
    }
}
