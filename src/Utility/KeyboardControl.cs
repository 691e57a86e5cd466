/*
 * Reports whether keys are down or up, and one-frame press and release edges found by comparing
 * the current keyboard state with the one captured at the last Update.
 */
using Microsoft.Xna.Framework.Input;

namespace Hackathon.Utility
{
    public class KeyboardControl
    {
        KeyboardState lastKeyboardState;
        KeyboardState currentKeyboardState;
        /// <summary>
        /// The current state is read once on the first query after construction or Update and
        /// reused, so all queries in a frame agree.
        /// </summary>
        bool currentStateSet;

        public KeyboardControl()
        {
            lastKeyboardState = Keyboard.GetState();
            currentStateSet = false;
        }

        public bool KeyDown(Keys key)
        {
            getState();
            return currentKeyboardState.IsKeyDown(key);
        }

        public bool KeyUp(Keys key)
        {
            getState();
            return currentKeyboardState.IsKeyUp(key);
        }

        public bool KeyPressed(Keys key)
        {
            getState();
            return ((currentKeyboardState.IsKeyDown(key))
              && (lastKeyboardState.IsKeyUp(key)));
        }

        public bool KeyReleased(Keys key)
        {
            getState();
            return ((currentKeyboardState.IsKeyUp(key))
              && (lastKeyboardState.IsKeyDown(key)));
        }

        /// <summary>
        /// Call once per frame after the queries; this snapshot becomes the previous state for the
        /// next frame's edge checks.
        /// </summary>
        public void Update()
        {
            lastKeyboardState = Keyboard.GetState();
            currentStateSet = false;
        }

        private void getState()
        {
            if (!currentStateSet)
            {
                currentKeyboardState = Keyboard.GetState();
                currentStateSet = true;
            }
        }
    }
}
