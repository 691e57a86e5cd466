/*
 * Shows a game-over image centered over a full-screen solid background until Space is pressed.
 * Update then raises ScreenEvent with "MENU" as the sender. Keyboard input comes through a helper
 * copied from InGameScreen when the screen is constructed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Hackathon.Utility;

namespace Hackathon.Screens
{
    class GameOverScreen : Screen
    {
        /// <summary>
        /// Static, so every new GameOverScreen overwrites it with the current
        /// InGameScreen.KeyboardControl.
        /// </summary>
        public static KeyboardControl KeyboardControl;
        ContentManager Content;
        Texture2D message, blueBackground;

        public GameOverScreen(ContentManager Content, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            KeyboardControl = InGameScreen.KeyboardControl;
            this.Content = Content;
            message = Content.Load<Texture2D>("Assets\\game-over");
            // A single-pixel texture given one color; Draw stretches it over the viewport as the
            // background.
            blueBackground = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            blueBackground.SetData(new Color[] { new Color(28, 117, 188) }); 
        }
        public override void Update(GameTime gameTime)
        {
            if (KeyboardControl.KeyPressed(Keys.Space))
            {
                ScreenEvent.Invoke("MENU", new EventArgs());
            }
            // Called after the Space test, so KeyPressed is evaluated before this frame's update
            // of the helper.
            KeyboardControl.Update();
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // Fit-to-viewport scale that never exceeds 1. For a 1000x1000 image in a 1280x720
            // viewport the width fits and scale stays 1, then the height gives 720/1000 = 0.72.
            float scale = 1;
            if (Game1.ViewportX < message.Width)
            {
                scale = (float)Game1.ViewportX / message.Width;
            }
            if (Game1.ViewportY < message.Height)
            {
                scale = Math.Min(scale, (float)Game1.ViewportY / message.Height);
            }
            spriteBatch.Draw(blueBackground, new Rectangle(0, 0, Game1.ViewportX, Game1.ViewportY), Color.White);
            // For the 1000x1000 image at 0.72, the 720x720 rectangle starts at (640 - 360, 360 -
            // 360) = (280, 0).
            spriteBatch.Draw(
                message,
                new Rectangle(
                Game1.ViewportX / 2 - (int)(message.Width * scale / 2f),
                Game1.ViewportY / 2 - (int)(message.Height * scale / 2f),
                (int)(message.Width * scale), (int)(message.Height * scale)), Color.White);
            spriteBatch.End();
        }
    }
}
