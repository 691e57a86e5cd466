/*
 * Represents a map unit with a world position, health and per-pixel opacity data, and handles
 * damage, movement toward a point, drawing relative to the scrolling screen, and pixel-accurate
 * collision with the map and projectiles. Width, Height and overlayTexture must be set and
 * GenerateOverlayColors called before either collision check, because both index overlayColors as
 * a Width by Height row-major array. hit records the time that Update uses to decide whether
 * health is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Utility;
using Hackathon.Screens;

namespace Hackathon.GameObjects
{
    class Unit
    {
        public AnimatedSprite aaSprite;
        public Texture2D overlayTexture;
        public Vector2 absolutePosition;
        public float health;
        public float maxHealth;
        public int level;
        public int speed = 3;
        public int Width;
        public int Height;
        public int range;
        public int dropMoney = 93;
        public int dropExp = 73;
        public Color[] overlayColors;
        protected float fSpeedChangeDelay=0.015f;
        protected float fSpeedDelayTimer = 0f;

        public float baseDamage;
        /// <summary>
        /// Starting at -100 puts the gap checked in Update at 100 or more, so health stays hidden
        /// until the first hit.
        /// </summary>
        public int lastHit = -100;
        public bool shouldDrawHealth;

        public float fFireDelayTimer = 0f;
        public float fFireChangeDelay = 0f;

        public Unit()
        {
            absolutePosition = new Vector2(0, 0);
            maxHealth = health = 100;
            level = 1;
            baseDamage = 3;
        }

        public Unit(Vector2 position, float health = 100, int level = 1)
        {
            absolutePosition = position;
            maxHealth = this.health = health;
            this.level = level;
            baseDamage = 3;
        }

        public void hit(Projectile p, GameTime gameTime)
        {
            // The projectile's damage and this unit's own baseDamage are added together, so with
            // the default 3 and a projectile of 5, health drops by 8.
            health -= p.baseDamage+baseDamage;
            // Whole seconds of game time, as Building.hit records them.
            lastHit = (int)gameTime.TotalGameTime.TotalSeconds;
        }
        public void GenerateOverlayColors()
        {
            // Pixel at row i, column j of the texture's top-left Width by Height region is stored
            // at index i*Width+j.
            int w = Width *Height;
            overlayColors = new Color[w];
            overlayTexture.GetData<Color>(0, new Rectangle(0, 0, Width, Height), overlayColors, 0, w);
        }
        public void TranslateToPoint(Vector2 target)
        {
            // Normalizing the direction from the center makes each call move exactly speed pixels,
            // whatever the distance; a target on the center has no direction, so the unit stays.
            Vector2 direction = target - getCenter();
            if (direction == Vector2.Zero) return;
            direction.Normalize();
            absolutePosition += direction * speed;
        }
        public virtual void Update(GameTime gameTime)
        {
            aaSprite.Update(gameTime);
            if ((int)gameTime.TotalGameTime.TotalSeconds - lastHit < 5)
                shouldDrawHealth = true;
            else
                shouldDrawHealth = false;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            Vector2 v = getDrawVector();
            aaSprite.Draw(spriteBatch, (int) v.X, (int)v.Y, false);
        }
        public Vector2 getCenter()
        {
            return new Vector2(X + Width/2, Y + Height/2);
        }
        public bool fCollisionWithMap()
        {
            // Leaving the map counts as a collision, which also keeps the rectangle read below
            // inside the map overlay.
            if (X < 0 || X+Width > InGameScreen.map.Width || Y < 0 || Y+Height > InGameScreen.map.Height)
                return true;
            int w = Width * Height;
            Color[] mapColors = new Color[w];
            InGameScreen.map.GetOverlayData(new Rectangle((int)X, (int)Y, Width, Height), mapColors);
            // A white map pixel under an opaque unit pixel is a collision; for a 32 by 32 unit,
            // row 2, column 5 compares index 69 in both arrays.
            for (int i = 0; i < Height; ++i)
                for (int j = 0; j < Width; ++j)
                    if (mapColors[i * Width + j] == Color.White &&
                      overlayColors[i * Width + j].A != 0)
                        return true;
            return false;
        }
        public bool fCollisionWithProjectile(Projectile p)
        {
            // The bounding-box test runs first, so pixels are only read when the rectangles
            // overlap.
            Rectangle target = new Rectangle((int)X, (int)Y, Width, Height); 
            if (target.Intersects(new Rectangle((int)(p.position.X), (int)(p.position.Y), p.texture.Width, p.texture.Height)))
            {
                // Check pixel collision
                int w = p.texture.Width * p.texture.Height;
                Color[] projectileColors = new Color[w];
                // With an offset of (10, 4), projectile pixel (0, 0) lands on unit row 4, column
                // 10.
                Vector2 collisionvector = p.position - absolutePosition;
                p.texture.GetData<Color>(0, new Rectangle(0, 0, p.texture.Width, p.texture.Height), projectileColors, 0, w);
                for (int i = 0; i < p.texture.Height; ++i)
                    for (int j = 0; j < p.texture.Width; ++j)
                    {
                        int row = i + (int)collisionvector.Y;
                        int column = j + (int)collisionvector.X;
                        // Projectile pixels outside the unit's area are skipped, keeping the
                        // overlayColors index in range.
                        if (row >= 0 && row < Height && column >= 0 && column < Width)
                            if (overlayColors[row * Width + column].A != 0 && projectileColors[i * p.texture.Width + j].A != 0)
                            {
                                return true;
                            }
                    }
                return false;
            }
            else
                return false;
        }
        public Vector2 getDrawVector()
        {
            return absolutePosition - InGameScreen.ScreenPosition;
        }
        public float X { get { return absolutePosition.X; } set { absolutePosition.X = value; } }
        public float Y { get { return absolutePosition.Y; } set { absolutePosition.Y = value; } }

        public bool Active
        {
            get;
            set;
        }
        public virtual void Fire() { }
        public Rectangle BoundingBox
        {
            get
            {
                return new Rectangle((int)X, (int)Y, Width, Height);
            }
        }

    }
}
