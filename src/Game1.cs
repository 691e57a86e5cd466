/*
 * The start of the game. It sets the statics that every screen reads (graphics device, viewport
 * size, mouse position, font, keyboard helper), holds the current Screen and passes one event
 * handler to all of them. The handler switches screens on the sender string a screen raises:
 * "" from the logo opens the menu, "QUEST" and "RUSH" start a game, "WIN" and "LOSE" show the
 * end screens, and "MENU" and "ESC" return to the menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Screens;
using Hackathon.Utility;

namespace Hackathon
{
    class Game1 : Game
    {
        public static GraphicsDeviceManager graphics;
        public static int ViewportX, ViewportY;
        public static int MouseX, MouseY;
        public static SpriteFont spriteFont;
        public static KeyboardControl keyboardControl;

        SpriteBatch spriteBatch;
        public Screen currentScreen;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.GraphicsProfile = GraphicsProfile.HiDef;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            ViewportX = GraphicsDevice.Viewport.Width;
            ViewportY = GraphicsDevice.Viewport.Height;
            spriteFont = Content.Load<SpriteFont>(@"Assets\font");
            keyboardControl = new KeyboardControl();
            currentScreen = new LogoScreen(Content, new EventHandler(ScreenEvent));
        }

        /// <summary>
        /// Called by the screens with their event name as the sender.
        /// </summary>
        public void ScreenEvent(object sender, EventArgs e)
        {
            switch ((string)sender)
            {
                case "QUEST":
                case "RUSH":
                    InGameScreen.Rush = (string)sender == "RUSH";
                    currentScreen = new InGameScreen(Content, new EventHandler(ScreenEvent));
                    break;
                case "WIN":
                    currentScreen = new WinScreen(Content, new EventHandler(ScreenEvent));
                    break;
                case "LOSE":
                    currentScreen = new GameOverScreen(Content, new EventHandler(ScreenEvent));
                    break;
                case "":
                case "MENU":
                case "ESC":
                    currentScreen = new MainMenuScreen(Content, new EventHandler(ScreenEvent));
                    break;
            }
        }

        protected override void Update(GameTime gameTime)
        {
            currentScreen.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            currentScreen.Draw(gameTime, spriteBatch);
            base.Draw(gameTime);
        }
    }
}
