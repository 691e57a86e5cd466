/*
 * A Building that shoots at the player. Every 0.15 s, Update checks whether the player's top-left
 * corner is within Range of the tower's; if so, Fire adds an enemy projectile aimed at the player
 * to the shared projectile list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Hackathon.Utility;
using Hackathon.Screens;

namespace Hackathon.GameObjects
{
    class Tower : Building
    {
        public int Range
        {
            get;
            set;
        }

        private float fFireDelayTimer;

        /// <summary>
        /// Seconds between range checks; the timer resets after each check whether or not a shot
        /// was fired.
        /// </summary>
        private float fFireChangeDelay = 0.15f;

        public Tower(Texture2D texture, Texture2D overlay, int Width, int Height, Vector2 position, int FrameCount, int health = 500)
            : base(texture, overlay, Width, Height, position, FrameCount)
        {
            this.aaSprite.IsAnimating = true;
            this.Width = Width;
            this.Height = Height;
            this.Range = 300;
            this.health = this.maxHealth = health;
            this.fFireDelayTimer = 0;
            this.GenerateOverlayColors();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            this.fFireDelayTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (this.fFireDelayTimer > fFireChangeDelay)
            {
                Player p = InGameScreen.player;
                if ((p.absolutePosition - this.absolutePosition).Length() < this.Range)
                {
                    this.Fire();
                }
                this.fFireDelayTimer = 0;
            }
        }

        public void Fire()
        {
            Player p = InGameScreen.player;
            Vector2 projectilePosition = new Vector2(this.absolutePosition.X + this.Width / 2, this.absolutePosition.Y + this.Height / 2);
            // Aims from the tower centre at the player's position plus (25, 33), the same point
            // Player rotates around and fires from.
            Vector2 projectileVectorDirection = new Vector2(p.absolutePosition.X + 25 - this.X - this.Width/2, p.absolutePosition.Y + 33 - this.Y - this.Height/2);
            // A near-zero vector cannot be normalized, so no shot is made when the aim point is on
            // the tower's centre.
            if (projectileVectorDirection.Length() < 0.1f) return;
            projectileVectorDirection.Normalize();    
            
            Projectile projectile = new Projectile(projectilePosition, projectileVectorDirection, InGameScreen.TowerBulletTexture);
            projectile.isPlayer = false;
            projectile.range = 5000;
            InGameScreen.projectiles.Add(projectile);
        }
    }
}
