/*
 * Draws a scaled, half-transparent copy of the map in the bottom-left corner and marks each tower,
 * barrack and creep with a stretched one-pixel coloured texture. It then draws the player icon on
 * top. The scale comes from the viewport's smaller side, and unit positions are mapped from
 * full-map coordinates into minimap pixels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Hackathon.Screens;
using Hackathon;
using Hackathon.Utility;

namespace Hackathon.GameObjects
{
    class MiniMap
    {
        public Texture2D mapTexture;
        Texture2D playerTexture;
        public Texture2D creepTexture;
        public Texture2D towerTexture;
        public Texture2D barrackTexture;
        int iBackgroundWidth;
        int iBackgroundHeight;
        Vector2 position;

        public MiniMap(ContentManager content, string texturePath)
        {
            mapTexture = content.Load<Texture2D>(texturePath);
            playerTexture = content.Load<Texture2D>("Assets/Maps/playerMinimap");
            // One-pixel solid textures let any rectangle be filled with one colour: red for
            // creeps, blue for towers and pink for barracks.
            creepTexture = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            creepTexture.SetData(new[] { Color.Red });
            towerTexture = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            towerTexture.SetData(new[] { Color.Blue });
            barrackTexture = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            barrackTexture.SetData(new[] { Color.Pink });
            iBackgroundWidth = mapTexture.Width;
            iBackgroundHeight = mapTexture.Height;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The smaller viewport side divided by 1000, capped at 1; a 1280 × 720 viewport gives
            // 0.72.
            float scale = MathHelper.Min(Game1.ViewportY, Game1.ViewportX);
            scale /= 1000.0f;
            scale = MathHelper.Clamp(scale, 0.0f, 1.0f);
            // Anchors the minimap's bottom edge to the screen bottom: a 400-pixel-tall minimap
            // texture at scale 0.72 is 288 tall, so it starts at y = 720 − 288 = 432.
            position = new Vector2(0, Game1.ViewportY - (int)(Height*scale));
            Rectangle destinationRectangle = new Rectangle((int)position.X, (int)position.Y, (int)(Width * scale), (int)(Height * scale));

            spriteBatch.Draw(mapTexture, destinationRectangle, Color.White * 0.5f);

            foreach (Tower tower in InGameScreen.towers)
            {
                // Width and Height here belong to the minimap texture, while map.Width and
                // map.Height belong to the full map. With the minimap 400 wide, the map 4000 wide,
                // scale 0.72 and a tower at X 2000, the result is 400 × 1440 / 4000 = 144, half of
                // the 288-pixel minimap; integer division drops fractions.
                Rectangle towerRectangle = new Rectangle(Width * (int)(tower.X * scale) / InGameScreen.map.Width, (Height * (int)(tower.Y * scale)) / InGameScreen.map.Height + Game1.ViewportY - (int)(Height * scale), 
                                                          (int)(tower.Width * Width * scale / InGameScreen.map.Width), (int)(tower.Height * Height * scale / InGameScreen.map.Height));
                spriteBatch.Draw(towerTexture, towerRectangle, Color.White);
            }

            foreach (Barrack barrack in InGameScreen.barracks)
            {
                Rectangle barrackRectangle = new Rectangle(Width * (int)(barrack.X * scale) / InGameScreen.map.Width, (Height * (int)(barrack.Y * scale)) / InGameScreen.map.Height + Game1.ViewportY - (int)(Height * scale),
                                                            (int)(barrack.Width * Width * scale / InGameScreen.map.Width), (int)(barrack.Height * Height * scale / InGameScreen.map.Height));
                spriteBatch.Draw(barrackTexture, barrackRectangle, Color.White);
            }

            foreach (Creep creep in InGameScreen.creeps)
            {
                // Creeps get a fixed 3 × 3 dot regardless of scale.
                Rectangle creepRectangle = new Rectangle(Width*(int)(creep.X*scale)/ InGameScreen.map.Width, (Height*(int)(creep.Y*scale)) / InGameScreen.map.Height + Game1.ViewportY - (int)(Height * scale), 3, 3);
                spriteBatch.Draw(creepTexture, creepRectangle, Color.White);
            }

            DrawPlayer(spriteBatch, scale);
        }

        private void DrawPlayer(SpriteBatch spriteBatch, float scale)
        {
            // Drawn last so the player icon covers other markers; its size is the icon texture's
            // own and is not scaled.
            Rectangle playerRectangle = new Rectangle(Width * (int)(InGameScreen.player.X * scale) / InGameScreen.map.Width, Height * (int)(InGameScreen.player.Y * scale) / InGameScreen.map.Height + Game1.ViewportY - (int)(Height * scale), playerTexture.Width, playerTexture.Height);
            spriteBatch.Draw(playerTexture, playerRectangle, Color.White);
        }

        public Rectangle SourceRectangle
        {
            get
            {
                return new Rectangle((int)(InGameScreen.ScreenPosition.X), (int)(InGameScreen.ScreenPosition.Y), Game1.ViewportX, Game1.ViewportY);
            }
        }

        public int Height
        {
            get
            {
                return iBackgroundHeight;
            }
        }

        public int Width
        {
            get
            {
                return iBackgroundWidth;
            }
        }
    }
}
