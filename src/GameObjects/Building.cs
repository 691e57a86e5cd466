/*
 * Base for static map structures that have an animated sprite, hit points and a pixel mask. A
 * projectile hit lowers health and records the time, Update shows the health bar for five seconds
 * after that, and Draw places the bar above or below the sprite. GenerateOverlayColors must run
 * before fCollisionWithProjectile, which first tests bounding boxes and then compares mask pixels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Hackathon.Utility;
using Hackathon.Screens;

namespace Hackathon.GameObjects
{
    class Building
    {
        public AnimatedSprite aaSprite;
        public Texture2D overlayTexture;
        public Vector2 absolutePosition;
        public int Width, Height;
        /// <summary>
        /// Row-major alpha mask of the overlay, Width × Height entries, filled by
        /// GenerateOverlayColors.
        /// </summary>
        public Color[] overlayColors;
        public float health, maxHealth;
        /// <summary>
        /// Starts far in the past so the health bar stays hidden until the first hit.
        /// </summary>
        public int lastHit = -100;
        public bool shouldDrawHealth;

        public float X
        {
            get { return absolutePosition.X; }
            set
            {
                absolutePosition.X = value;
            }
        }

        public float Y
        {
            get { return absolutePosition.Y; }
            set
            {
                absolutePosition.Y = value;
            }
        }

        public Vector2 getCenter()
        {
            return new Vector2(X + Width / 2, Y + Height / 2);
        }

        public bool Active
        {
            get;
            set;
        }

        public Building(Texture2D texture, Texture2D overlay, int Width, int Height, Vector2 position, int FrameCount)
        {
            this.Width = Width;
            this.Height = Height;
            this.overlayTexture = overlay;
            this.aaSprite = new AnimatedSprite(texture, 0, 0, Width, Height, FrameCount);
            this.aaSprite.IsAnimating = true;
            this.absolutePosition = position;
        }
        /// <summary>
        /// Subtracts the projectile's damage with no floor at zero, and records the hit time in
        /// whole seconds for the health-bar timer.
        /// </summary>
        public void hit(Projectile p, GameTime gameTime)
        {
            this.health -= p.baseDamage;
            lastHit = (int)gameTime.TotalGameTime.TotalSeconds;
        }

        public virtual void Update(GameTime gameTime)
        {
            aaSprite.Update(gameTime);

            // Compares whole seconds: a hit at 12.9 s is stored as 12, so the bar stays up while
            // the truncated clock reads 12 to 16.
            if ((int)gameTime.TotalGameTime.TotalSeconds - lastHit < 5)
            {
                shouldDrawHealth = true;
            }
            else
            {
                shouldDrawHealth = false;
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            Vector2 vectorTemp = this.getDrawVector();
            aaSprite.Draw(spriteBatch, (int)vectorTemp.X, (int)vectorTemp.Y, false);
            // The bar sits 10 pixels above the sprite unless that would put it at or above the top
            // screen edge; then it goes 3 pixels below.
            int healthBarY= ((int)vectorTemp.Y - 10) > 0 ? (int)vectorTemp.Y - 10 : (int)vectorTemp.Y + Height + 3;
            if (shouldDrawHealth)
            {
                spriteBatch.Draw(InGameScreen.healthBlack, new Rectangle((int)vectorTemp.X, healthBarY, Width, 7), Color.Chocolate);

                // Green above 20 percent, red at or below; 80 of 500 is 0.16, so a red strip
                // (Width − 2) × 0.16 pixels long.
                if (health / maxHealth > 0.2)
                {
                    spriteBatch.Draw(InGameScreen.healthGreen, new Rectangle((int)vectorTemp.X + 1, healthBarY + 1, (int)((Width - 2) * (health / maxHealth)), 5), Color.Chocolate);
                }
                else
                {
                    spriteBatch.Draw(InGameScreen.healthRed, new Rectangle((int)vectorTemp.X + 1, healthBarY + 1, (int)((Width - 2) * (health / maxHealth)), 5), Color.Chocolate);
                }
            }
        }

        /// <summary>
        /// Copies the top-left Width × Height block of the overlay texture.
        /// </summary>
        public void GenerateOverlayColors()
        {
            int totalPixels = Width * Height;
            overlayColors = new Color[totalPixels];
            overlayTexture.GetData(0, new Rectangle(0, 0, Width, Height), overlayColors, 0, totalPixels);
        }

        public Vector2 getDrawVector()
        {
            return absolutePosition - InGameScreen.ScreenPosition;
        }

        public bool fCollisionWithProjectile(Projectile p)
        {
            Rectangle my = new Rectangle((int)this.X, (int)this.Y, this.Width, this.Height);
            Rectangle other = new Rectangle((int)p.position.X, (int)p.position.Y, p.texture.Width, p.texture.Height);

            if (my.Intersects(other))
            {
                // Per-pixel pass: each projectile pixel is shifted by the projectile's offset from
                // this building into mask coordinates, and a hit needs non-zero alpha in both.
                // With the building at (100, 200) and the projectile at (105, 210), projectile
                // pixel (0, 0) maps to mask index 10 * Width + 5.
                int totalPixels = p.texture.Width * p.texture.Height;
                Color[] overlay2Colors = new Color[totalPixels];

                Vector2 collisionVector = p.position - absolutePosition;

                p.texture.GetData(0, new Rectangle(0, 0, p.texture.Width, p.texture.Height), overlay2Colors, 0, totalPixels);
                for (int y = 0; y < p.texture.Height; ++y)
                {
                    for (int x = 0; x < p.texture.Width; ++x)
                    {
                        int myY = y + (int)collisionVector.Y;
                        int myX = x + (int)collisionVector.X;

                        if (myY >= 0 && myY < this.Height && myX >= 0 && myX < this.Width)//checks against invalid reference for mask
                        {
                            if (overlayColors[myY * Width + myX].A != 0 && overlay2Colors[y * p.texture.Width + x].A != 0)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
    }
}
