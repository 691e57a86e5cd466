/*
 * A shot flying in a straight line. position is the top-left corner of its texture in map
 * coordinates and moves projectileSpeed pixels along the unit-length direction each Update.
 * InGameScreen drops it once it is further than range from startPosition, leaves the map or
 * meets a wall; isPlayer tells whose shot it is.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Screens;

namespace Hackathon.GameObjects
{
    class Projectile
    {
        public Vector2 position;
        public Vector2 startPosition;
        public Vector2 direction;
        public Texture2D texture;
        public int range = 1000;
        /// <summary>
        /// A projectile of 5, as Unit.hit counts it, unless the shooter sets another.
        /// </summary>
        public float baseDamage = 5;
        public bool isPlayer = true;
        /// <summary>
        /// Pixels per Update: 3 plus the default movement speed of 3, unless the shooter sets
        /// another.
        /// </summary>
        public float projectileSpeed = 6;

        public Projectile(Vector2 position, Vector2 direction, Texture2D texture)
        {
            this.position = position;
            this.startPosition = position;
            this.direction = direction;
            this.texture = texture;
        }

        public void Update(GameTime gameTime)
        {
            position += direction * projectileSpeed;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position - InGameScreen.ScreenPosition, Color.White);
        }

        /// <summary>
        /// True when an opaque pixel of the shot lies on a white pixel of the map overlay, or
        /// when the shot reaches past the map's edge.
        /// </summary>
        public bool fCollisionWithMap()
        {
            int x = (int)position.X;
            int y = (int)position.Y;
            if (x < 0 || x + texture.Width > InGameScreen.map.Width || y < 0 || y + texture.Height > InGameScreen.map.Height)
                return true;
            int w = texture.Width * texture.Height;
            Color[] mapColors = new Color[w];
            Color[] shotColors = new Color[w];
            InGameScreen.map.GetOverlayData(new Rectangle(x, y, texture.Width, texture.Height), mapColors);
            texture.GetData<Color>(shotColors);
            for (int i = 0; i < w; ++i)
                if (mapColors[i] == Color.White && shotColors[i].A != 0)
                    return true;
            return false;
        }
    }
}
