/*
 * Shows an animated two-frame button prompt whose sprites follow the active control scheme. Start
 * takes the first child and uses its SpriteRenderer, or its UI Image if it has no renderer. It
 * then draws the prompt for the scheme of the first PlayerInput component found, or for Gamepad
 * when there is none. While the component is enabled it listens to InputUser.onChange and redraws
 * when the scheme changes. updateButtonImage picks the gamepad or keyboard sprite array and
 * restarts Anim, which flips the shared frame index every half second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;



namespace Assets.Scripts.InputSystem
{
    
    public class InputDeviceChangeHandler : MonoBehaviour
    {
        protected GameObject buttonImage;

        SpriteRenderer spriteRenderer;
        Image image;

        /// <summary>
        /// Each array needs at least two sprites, because pic is used as index 0 or 1.
        /// </summary>
        public Sprite[] gamepadImage;
        public Sprite[] keyboardImage;

        /// <summary>
        /// Current frame, 0 or 1, shared by both sprite sets, so a scheme switch keeps the same
        /// frame.
        /// </summary>
        private byte pic;

        /// <summary>
        /// Chooses which sprite set Anim draws from; only updateButtonImage sets it.
        /// </summary>
        private bool gamepad;

        
        void Start()
        {
            buttonImage = transform.GetChild(0).gameObject;

            this.spriteRenderer = this.buttonImage.GetComponent<SpriteRenderer>();
            if (this.spriteRenderer == null)
            {
                this.image = this.buttonImage.GetComponent<Image>();
            }
        
            var control = FindObjectOfType<PlayerInput>();

            if (control != null)
            {
              
                updateButtonImage(control.currentControlScheme);
            }else
            {
                updateButtonImage();
            }
        }

           /// <summary>
           /// Tying the subscription to enable and disable means a disabled or destroyed prompt no
           /// longer receives scheme changes.
           /// </summary>
           private void OnEnable()
        {
            
            InputUser.onChange += onInputDeviceChange;
            
        }

            private void OnDisable()
        {
 
            InputUser.onChange -= onInputDeviceChange;
        }
        
        
        private void onInputDeviceChange(InputUser user, InputUserChange change, InputDevice device)
        {
            // Other user changes, such as device pairing, are ignored.
            if (change == InputUserChange.ControlSchemeChanged)
            {
                updateButtonImage(user.controlScheme.Value.name);
            }
        } 
        
        /// <summary>
        /// Any scheme name other than exactly Gamepad gets the keyboard sprites.
        /// </summary>
        private void updateButtonImage(string schemeName = "Gamepad")
        {
            // Skips drawing and animation for events that arrive before Start has found a
            // component, or when the child has neither a SpriteRenderer nor an Image.
            if (this.spriteRenderer!=null||this.image!=null)
            {
                // Cancelling first keeps only one repeating Anim, so repeated scheme changes do
                // not speed up the flip.
                this.CancelInvoke("Anim");
                this.InvokeRepeating("Anim",0f,0.5f);
                Debug.Log(schemeName);
            
                if (schemeName.Equals("Gamepad"))
                {
                    gamepad = true;
                    if (this.spriteRenderer!=null)
                    {
                        spriteRenderer.sprite = this.gamepadImage[pic];
                    }else
                    {
                        image.sprite = this.gamepadImage[pic];
                    }
                
                    return;
                }
                gamepad = false;
                if (this.spriteRenderer!=null)
                {
                    spriteRenderer.sprite = this.keyboardImage[pic];
                }else
                {
                    image.sprite = this.keyboardImage[pic];
                }
            }
            

        }

        void Anim()
        {
            // Alternates the frame 0, 1, 0, and so on; the first call comes right away because the
            // repeat delay is 0.
            pic = pic==1 ? (byte)0:(byte)1;
            if (gamepad)
            {
                if (spriteRenderer!=null)
                {
                    spriteRenderer.sprite = this.gamepadImage[pic];
                }else{
                    image.sprite = this.gamepadImage[pic];
                }
            }
            else
            {
                if (spriteRenderer!=null)
                {
                    spriteRenderer.sprite = this.keyboardImage[pic];
                }else
                {
                    image.sprite = this.keyboardImage[pic];
                }
            }
        }

    }
}
