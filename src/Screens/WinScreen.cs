/*
 * Shows a congratulations image centered on a full-screen solid background and waits for Space. On
 * Space, Update raises ScreenEvent with the string "MENU" as the sender. The keyboard helper is
 * taken from InGameScreen.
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
    class WinScreen : Screen
    {
        /// <summary>
        /// Static and reassigned by every constructor call, so it holds whatever
        /// InGameScreen.KeyboardControl was when the latest WinScreen was built.
        /// </summary>
        public static KeyboardControl KeyboardControl;
        ContentManager Content;
        Texture2D message, blueBackground;

        public WinScreen(ContentManager Content, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            KeyboardControl = InGameScreen.KeyboardControl;
            this.Content = Content;
            message = Content.Load<Texture2D>("Assets\\congrats");
            // A 1x1 texture filled with one color, which Draw stretches to cover the whole
            // viewport.
            blueBackground = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            blueBackground.SetData(new Color[] { new Color(28, 117, 188) }); 
        }
        public override void Update(GameTime gameTime)
        {
            if (KeyboardControl.KeyPressed(Keys.Space))
            {
                ScreenEvent.Invoke("MENU", new EventArgs());
            }
            // Called after the Space check, so the check sees the helper's state from before this
            // frame's Update.
            KeyboardControl.Update();
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // Scale only shrinks the image to fit. A 1600x900 image in a 1280x720 viewport gets
            // 0.8 from both ratios, while an image smaller than the viewport stays at 1 and is
            // never enlarged.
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
            // Centered on both axes: an 800x600 image at scale 1 in a 1280x720 viewport gets its
            // top-left corner at (240, 60).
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
