/*
 * Draws the main-menu image over a full-screen solid background and starts a mode on mouse input.
 * The left button raises ScreenEvent with "QUEST" as the sender, and the right button raises it
 * with "RUSH".
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Hackathon.Screens
{
    class MainMenuScreen : Screen
    {
        ContentManager Content;
        Texture2D mainMenu, blueBackground;
        public MainMenuScreen(ContentManager Content, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            this.Content = Content;
            mainMenu = Content.Load<Texture2D>("Assets\\main-menu");
            // A 1x1 texture filled with one color, stretched in Draw to fill the viewport behind
            // the menu image.
            blueBackground = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            blueBackground.SetData(new Color[] { new Color(28, 117, 188) });
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouseState = Mouse.GetState();
            // Tests whether a button is down, not whether it was just clicked, so a held button
            // raises the event on every Update call this screen receives. Left takes priority when
            // both buttons are down.
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                ScreenEvent.Invoke("QUEST", new EventArgs());
            }
            else if (Mouse.GetState().RightButton == ButtonState.Pressed)
            {
                ScreenEvent.Invoke("RUSH", new EventArgs());
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // Shrink-only fit: a 2000x1000 image in a 1280x720 viewport gives min(0.64, 0.72) =
            // 0.64.
            float scale = 1f;
            if (Game1.ViewportX < mainMenu.Width)
            {
                scale = (float)Game1.ViewportX / mainMenu.Width;
            }
            if (Game1.ViewportY < mainMenu.Height)
            {
                scale = Math.Min(scale, (float)Game1.ViewportY / mainMenu.Height);
            }
            spriteBatch.Draw(blueBackground, new Rectangle(0, 0, Game1.ViewportX, Game1.ViewportY), Color.White);
            // Centered horizontally but pinned to the top edge (y = 0) instead of being centered
            // vertically.
            spriteBatch.Draw(
                mainMenu,
                new Rectangle(
                Game1.ViewportX / 2 - (int)(mainMenu.Width * scale / 2f),
                0,
                (int)(mainMenu.Width * scale), (int)(mainMenu.Height * scale)), Color.White);
            spriteBatch.End();
        }
    }
}
