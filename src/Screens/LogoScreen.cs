/*
 * Shows the logo on a full-screen solid background for about three seconds, then raises
 * ScreenEvent with an empty string as the sender. fTimer adds up elapsed game time across Update
 * calls and is set to zero only in the constructor.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Hackathon.Screens
{
    class LogoScreen : Screen
    {
        ContentManager Content;
        Texture2D logoTexture, blueBackground;
        /// <summary>
        /// Seconds since construction, summed from each frame's elapsed game time.
        /// </summary>
        float fTimer;

        public LogoScreen(ContentManager Content, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            this.Content = Content;
            fTimer = 0;

            logoTexture = Content.Load<Texture2D>("Assets\\logo");
            blueBackground = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            blueBackground.SetData(new Color[] { new Color(28, 117, 188) });
        }

        public override void Update(GameTime gameTime)
        {
            fTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The test is strictly greater than 3, so the event first fires on the Update that
            // pushes the total past 3.0. Since fTimer is never reset here, it fires again on every
            // later Update.
            if (fTimer > 3)
            {
                ScreenEvent.Invoke("", new EventArgs());
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // Same shrink-only fit as the other screens: a logo that fits inside the viewport
            // keeps scale 1.
            float scale = 1;
            if (Game1.ViewportX < logoTexture.Width)
            {
                scale = (float)Game1.ViewportX / logoTexture.Width;
            }
            if (Game1.ViewportY < logoTexture.Height)
            {
                scale = Math.Min(scale, (float)Game1.ViewportY / logoTexture.Height);
            }
            spriteBatch.Draw(blueBackground, new Rectangle(0, 0, Game1.ViewportX, Game1.ViewportY), Color.White);
            spriteBatch.Draw(
                logoTexture,
                new Rectangle(
                Game1.ViewportX / 2 - (int)(logoTexture.Width * scale / 2f) - 50,
                Game1.ViewportY / 2 - (int)(logoTexture.Height * scale / 2f),
                (int)(logoTexture.Width * scale), (int)(logoTexture.Height * scale)), Color.White);
            spriteBatch.End();
        }
    }
}
