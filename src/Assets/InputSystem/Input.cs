/*
 * Gathers the game's input maps, one field per mode, with Player and WeapMenu wrapped so the
 * actions that scripts subscribe to have names. Maps builds a fresh array of all eleven maps in a
 * fixed order on every read, and Disable and Dispose walk that array, so a map left out of it
 * would be skipped by both.
 */
using System;
using UnityEngine.InputSystem;

namespace Assets.InputSystem
{
    /// <summary>
    /// The game's input actions: one map for each mode that PlayerInputManager switches. A new
    /// instance has every map off; after Dispose no handler on its actions fires again.
    /// </summary>
    public class Input : IDisposable
    {
        public readonly InputActionMap General = new InputActionMap("General");
        public readonly InputActionMap Load = new InputActionMap("Load");
        public readonly InputActionMap DialogCutscene = new InputActionMap("DialogCutscene");
        public readonly InputActionMap Console = new InputActionMap("Console");
        public readonly WeapMenuActions WeapMenu = new WeapMenuActions();
        public readonly InputActionMap Note = new InputActionMap("Note");
        public readonly InputActionMap Domofon = new InputActionMap("Domofon");
        public readonly InputActionMap MiniGame = new InputActionMap("MiniGame");
        public readonly PlayerActions Player = new PlayerActions();
        public readonly InputActionMap Car = new InputActionMap("Car");
        public readonly InputActionMap Menu = new InputActionMap("Menu");

        /// <summary>
        /// A new array on every read, so writing into the returned array changes no field; this
        /// order is the one MapsOn prints.
        /// </summary>
        public InputActionMap[] Maps => new[]
        {
            General, Load, DialogCutscene, Console, WeapMenu.map, Note, Domofon, MiniGame, Player.map, Car, Menu
        };

        /// <summary>
        /// Switches maps off but leaves their handlers, so the same instance can be switched on
        /// again and still respond.
        /// </summary>
        public void Disable()
        {
            foreach (var map in Maps)
                map.Disable();
        }

        public void Dispose()
        {
            foreach (var map in Maps)
                map.Dispose();
        }

        /// <summary>
        /// A map together with the actions that the scripts name.
        /// </summary>
        public class Actions
        {
            /// <summary>
            /// The wrapped map is the same object Input.Maps lists, so switching it here or through
            /// Maps is one switch.
            /// </summary>
            public readonly InputActionMap map;

            public Actions(string name)
            {
                map = new InputActionMap(name);
            }

            /// <summary>
            /// Reads the map's own flag, so it follows any switch made through Input.Maps.
            /// </summary>
            public bool enabled => map.enabled;

            public void Enable()
            {
                map.Enable();
            }

            public void Disable()
            {
                map.Disable();
            }
        }

        public class PlayerActions : Actions
        {
            public readonly InputAction OpenWeaponsMenu;

            public PlayerActions() : base("Player")
            {
                // The action exists as soon as the map does, so handlers can attach to
                // OpenWeaponsMenu before the map is ever on; the map's switch decides when they
                // are reached.
                OpenWeaponsMenu = map.AddAction("OpenWeaponsMenu");
            }
        }

        public class WeapMenuActions : Actions
        {
            public readonly InputAction Close;

            public WeapMenuActions() : base("WeapMenu")
            {
                Close = map.AddAction("Close");
            }
        }
    }
}
