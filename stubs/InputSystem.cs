// A plain stand-in for the parts of Unity's Input System that the game's scripts call; it is not
// Unity.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Users;

namespace UnityEngine.InputSystem
{
    public sealed class InputActionMap : IDisposable
    {
        private readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public bool enabled { get; private set; }

        public InputAction AddAction(string name)
        {
            // The name argument is ignored here, so the action has none; in the Input System,
            // AddAction gives the new action that name.
            var action = new InputAction(this);
            actions.Add(action);
            return action;
        }

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
        }

        /// <summary>
        /// Switches the map off and drops every handler on its actions.
        /// </summary>
        public void Dispose()
        {
            Disable();
            foreach (var action in actions)
                action.handlers = null;
        }
    }

    public sealed class InputAction
    {
        internal readonly InputActionMap actionMap;
        internal Action<CallbackContext> handlers;

        internal InputAction(InputActionMap actionMap)
        {
            this.actionMap = actionMap;
        }

        public event Action<CallbackContext> performed
        {
            add { handlers += value; }
            remove { handlers -= value; }
        }

        public struct CallbackContext
        {
        }
    }

    public struct InputControlScheme
    {
        public string name { get; internal set; }
    }

    public class InputDevice
    {
    }

    public class PlayerInput : MonoBehaviour
    {
        public string currentControlScheme { get; private set; }

        /// <summary>
        /// Tells every InputUser.onChange listener of the new scheme.
        /// </summary>
        public void SwitchCurrentControlScheme(string controlScheme)
        {
            currentControlScheme = controlScheme;
            var user = new InputUser { controlScheme = new InputControlScheme { name = controlScheme } };
            InputUser.Change(user, InputUserChange.ControlSchemeChanged, null);
        }
    }
}

namespace UnityEngine.InputSystem.Users
{
    public enum InputUserChange
    {
        ControlSchemeChanged
    }

    public struct InputUser
    {
        public InputControlScheme? controlScheme { get; internal set; }

        public static event Action<InputUser, InputUserChange, InputDevice> onChange;

        internal static void Change(InputUser user, InputUserChange change, InputDevice device)
        {
            onChange?.Invoke(user, change, device);
        }
    }
}
