/*
 * A patrolling enemy unit. It walks a waypoint route out and back and fires at the player on a
 * timer when he is within range. It chases the player when he is within 500 pixels with a clear
 * line through the map overlay, and always while Rush is set. A move that lands on the map's
 * collision mask is undone, and the route index steps back one point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Screens;
using Hackathon;
using Hackathon.Utility;


namespace Hackathon.GameObjects
{
    class Creep:Unit
    {
        private Path path;
        private int CurrentPointIndex;
        private ControlPoint CurrentPoint;
        private bool finishedPath;
        private bool finishedPoint;
        public int range;
        public Texture2D bulletTexture;

        public Creep( Texture2D texture, Texture2D overlay, Vector2 absolutePosition, Path _path, int width, int height)
        {
            path = new Path();
            // The route is the given points followed by the same points reversed, so A, B, C
            // becomes A, B, C, C, B, A. The turning points appear twice in a row, and the loop
            // then wraps to A again.
            int Broj = _path.list.Count;
            
            for (int i = 0; i < Broj; i++)
            {
                path.Add(_path.Get(i));
            }
            for (int i = Broj - 1; i >= 0; i--)  //creeps move on .. _path.list[0]_path.list[1]_path.list[2] then come back
            {
                path.Add(_path.Get(i));
            }
            this.overlayTexture = overlay;
            CurrentPointIndex = 0;
            if (path.list.Count > 0)
            {
                CurrentPoint = path.Get(0);
                finishedPath = false;
            }
            else
            {
                // With no points the creep never patrols and moves only when it chases the player.
                finishedPath = true;
            }
            finishedPoint = false;
            this.Width = width;
            this.Height = height;
            this.aaSprite = new AnimatedSprite(texture, 0, 0, Width, Height, 1);
            this.aaSprite.IsAnimating = false;
            this.absolutePosition = absolutePosition;
            GenerateOverlayColors();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            this.fFireDelayTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (this.fFireDelayTimer > fFireChangeDelay)
            {
                Vector2 direction = (InGameScreen.player.absolutePosition - this.absolutePosition);
                // Distance is measured between top-left corners against the range field.
                if (direction.Length() < range)
                {
                    this.Fire();
                }
                this.fFireDelayTimer = 0;
            }
            bool seenPlayer = false;
            Vector2 old = this.absolutePosition;
            if (fCollisionWithPlayer())
            {
                seenPlayer = true;
            }
            // In Rush mode the creep heads straight for the player and returns before the
            // map-collision check, so walls do not stop it.
            if (InGameScreen.Rush)
            {
                this.TranslateToPoint(InGameScreen.player.getCenter());
                return;
            }
            else
            {
                Vector2 distance = this.getCenter() - InGameScreen.player.getCenter();
                if (distance.Length() < 500 && slobodnaPutanja(this.getCenter(), InGameScreen.player.getCenter()))
                {
                    // Within 50 pixels of the player the creep already counts as having seen him,
                    // so it stays put instead of moving closer.
                    if (!seenPlayer)
                    this.TranslateToPoint(InGameScreen.player.getCenter());
                    seenPlayer = true;
                }
                if (!seenPlayer && !finishedPath)
                {
                    // Reaching a waypoint's radius advances the index, which wraps to 0 at the end
                    // of the doubled route.
                    if (CurrentPoint.Close(this.getCenter()))
                    {
                        CurrentPointIndex++;
                        if (CurrentPointIndex >= path.list.Count)
                            CurrentPointIndex = 0;
                        CurrentPoint = path.Get(CurrentPointIndex);
                    }
                    this.TranslateToPoint(CurrentPoint.Center);
                }
            }
            if (fCollisionWithMap())
            {
                this.absolutePosition = old;
                // Stepping back one waypoint, wrapping to the last index, gives the blocked creep
                // a different target on the next update. A creep with no route has none to take.
                if (!finishedPath)
                {
                    CurrentPointIndex--;
                    if (CurrentPointIndex < 0)
                        CurrentPointIndex = path.list.Count - 1;
                    CurrentPoint = path.Get(CurrentPointIndex);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Vector2 vectorTemp = this.getDrawVector();
            aaSprite.Draw(spriteBatch, (int)vectorTemp.X, (int)vectorTemp.Y, false);
            int healthBarY = ((int)vectorTemp.Y - 10) > 0 ? (int)vectorTemp.Y - 10 : (int)vectorTemp.Y + Height + 3;
            if (shouldDrawHealth)
            {
                spriteBatch.Draw(InGameScreen.healthBlack, new Rectangle((int)vectorTemp.X, healthBarY, Width, 7), Color.Chocolate);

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

        public override void Fire()
        {
            // Aims from the creep's centre at the player's pivot, as Tower.Fire does.
            Player p = InGameScreen.player;
            Vector2 projectilePosition = this.getCenter();
            Vector2 projectileVectorDirection = p.absolutePosition + new Vector2(25, 33) - projectilePosition;
            if (projectileVectorDirection.Length() < 0.1f) return;
            projectileVectorDirection.Normalize();
            Projectile projectile = new Projectile(projectilePosition, projectileVectorDirection, bulletTexture);
            projectile.isPlayer = false;
            InGameScreen.projectiles.Add(projectile);
        }

        public bool fCollisionWithPlayer()
        {
            // True when the two centres are less than 50 pixels apart.
            return (this.getCenter() - InGameScreen.player.getCenter()).Length() < 50;
        }

        public bool slobodnaPutanja(Vector2 poc, Vector2 kr)
        {
            // Samples the overlay at one pixel per unit step along the line and treats any pure
            // white pixel as blocking. The walk stops within 5 pixels of the end, so endpoints
            // that close together count as clear without any sampling.
            Vector2 put = kr - poc;
            put.Normalize();
            Color[] data = new Color[5];
            Vector2 current = new Vector2(poc.X, poc.Y);
            while ((kr - current).Length() > 5)
            {
                InGameScreen.map.GetOverlayData(new Rectangle((int)current.X, (int)current.Y, 1, 1), data);
                if (data[0] == Color.White)
                {
                    return false;
                }
                current += put;
            }
            return true;
        }
    }
}
