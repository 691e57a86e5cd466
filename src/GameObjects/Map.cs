/*
 * Holds the full-size map texture and its collision overlay; Draw shows only the viewport-sized
 * window at the camera position, then a range marker around the player.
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
    class Map
    {
        public Texture2D mapTexture;
        public Texture2D mapOverlay;
        /// <summary>
        /// The overlay's colours, row by row, read once when it loads.
        /// </summary>
        public Color[] mapOverlayColors;
        /// <summary>
        /// Size of the background texture, which sets the world bounds used to clamp the player.
        /// </summary>
        int iBackgroundWidth;
        int iBackgroundHeight;

        public Map(ContentManager content, string texturePath, string overlayPath)
        {
            mapTexture = content.Load<Texture2D>(texturePath);
            mapOverlay = content.Load<Texture2D>(overlayPath);
            mapOverlayColors = new Color[mapOverlay.Width * mapOverlay.Height];
            mapOverlay.GetData<Color>(mapOverlayColors);
            iBackgroundWidth = mapTexture.Width;
            iBackgroundHeight = mapTexture.Height;

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(mapTexture, Vector2.Zero, SourceRectangle, Color.White);
            // The marker's radius is the player's range plus 50; with range 126 it is a 352 × 352
            // square centred on the player's draw position.
            int rangeRadius = InGameScreen.player.GetRange() + 50;
            int rangeX = (int)(InGameScreen.player.getDrawVector().X + InGameScreen.player.Width / 2 - rangeRadius);
            int rangeY = (int)(InGameScreen.player.getDrawVector().Y + InGameScreen.player.Height / 2 - rangeRadius);
            spriteBatch.Draw(InGameScreen.rangeTexture, new Rectangle(rangeX, rangeY, rangeRadius*2, rangeRadius*2), Color.White);
        }

        /// <summary>
        /// Copies the overlay's colours inside rect into data, row by row, as GetData does.
        /// </summary>
        public void GetOverlayData(Rectangle rect, Color[] data)
        {
            for (int i = 0; i < rect.Height; ++i)
                System.Array.Copy(mapOverlayColors, (rect.Y + i) * mapOverlay.Width + rect.X, data, i * rect.Width, rect.Width);
        }

        public Rectangle SourceRectangle
        {
            get
            {
                // Camera position truncated to whole pixels; the map is drawn at the screen
                // origin, so this window fills the viewport.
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
