/*
 * The hero, controlled by keyboard and mouse. Update moves him with W, A, S and D on a timer,
 * testing each axis separately against the map mask, barracks and towers. Draw turns the sprite to
 * face the mouse around the pivot at offset (25, 33) from his top-left corner, the same point
 * Fire, the collision circles and enemy aim use. Kills add money and experience, levelling raises
 * damage, health and range, and bought items add bonuses that the getters sum on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Utility;
using Hackathon.GameObjects.Items;
using Microsoft.Xna.Framework;
using Hackathon.Screens;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Hackathon.GameObjects
{
    class Player : Unit
    {
        private KeyboardControl KeyboardControl;

        public int experience;
        public int nextLevel;
        public int money;
        public List<Item> items;

        private float firingSpeed;

        private bool leveledUp;
        private float lvlUpTimer;

        public Player(Texture2D texture, Texture2D overlay)
        {
            // Taken from InGameScreen at construction, so that control must exist before the
            // player is created.
            KeyboardControl = InGameScreen.KeyboardControl;
            experience = 0;
            this.firingSpeed = 0.25f;
            this.level = 0;
            // Level 0 plus one LevelUp gives level 1: next threshold 192, base damage 4, range
            // 126, and 29 added to health and maxHealth.
            LevelUp();
            this.Width = 50;
            this.Height = 50;
            this.money = 100;
            this.leveledUp = false;

            this.items = new List<Item>();
            this.lvlUpTimer = 0f;

            this.aaSprite = new AnimatedSprite(texture, 0, 0, Width, Height, 1);
            this.aaSprite.IsAnimating = true;
            this.aaSprite.iFrameCount = 11;
            this.aaSprite.FrameLength = 0.1f;
            this.overlayTexture = overlay;
            this.GenerateOverlayColors();
            if (InGameScreen.Rush)
            {
                this.absolutePosition.X = 2023;
                this.absolutePosition.Y = 2023;
            }
            else
            {
                this.absolutePosition.X = 1109; //Start pozicija za igraca
                this.absolutePosition.Y = 3065;
            }
        }

        public bool BuyItem(Item item)
        {
            // An item already in the list (compared with ==) is refused, and so is one costing
            // more than current money; a price equal to money is accepted.
            foreach (Item it in this.items)
            {
                if (it == item)
                {
                    return false;
                }
            }
            if (item.price > money)
            {
                return false; //ne dobijamo item
            }

            this.money -= item.price;
            this.health = Math.Min(this.maxHealth, this.health + item.hpRegeneration);
            // A health potion only heals and is not kept, so it can be bought again; other items
            // heal once at purchase and then stay in the list for their bonuses.
            if (!item.name.Equals("Health Potion"))
            {
                this.items.Add(item);
            }
            return true;
        }

        public int GetRange()
        {
            int myRange = this.range;
            foreach (Item i in this.items)
            {
                myRange += i.range;
            }
            
            return myRange;
        }

        public void GetExperienceAndMoney(Creep creep)
        {
            this.money += creep.dropMoney;
            this.experience += creep.dropExp;
            foreach (Item i in this.items)
            {
                // Each item adds its share of the drop; with dropExp 40 and one item with
                // expAmplify 0.5, the player gains 40 + 20 = 60.
                this.experience += (int)(creep.dropExp * i.expAmplify);
            }

            // Experience is never reset, so the thresholds are cumulative (192, 495 and 1000 to
            // reach levels 2, 3 and 4), and at most one level is gained per kill.
            if (this.experience >= this.nextLevel)
            {
                LevelUp();
                this.leveledUp = true;
            }
        }

        public void LevelUp()
        {
            level++;
            nextLevel = 101 * level * level + 91;
            UpdateDmg();
            UpdateHP();
            UpdateRange();
        }

        public float getFiringSpeed()
        {
            // The 0.25 base is divided by each item's factor above 0.1; one item with factor 2
            // gives 0.125. Smaller factors are skipped, which also avoids dividing by zero.
            float tempFireSpeed = this.firingSpeed;
            foreach (Item i in this.items)
            {
                if (i.fireSpeedAmplify > 0.1f)
                {
                    tempFireSpeed /= i.fireSpeedAmplify;
                }
            }
            return tempFireSpeed;
        }

        public int GetBonusDmg()
        {
            int bonus = 0;
            foreach (Item i in this.items)
            {
                bonus += i.dmgIncrement;
            }
            return bonus;
        }

        public int GetDamage()
        {
            return GetBonusDmg() + (int)this.baseDamage;
        }

        private void UpdateRange()
        {
            // Grows with the square root of level: level 5 gives sqrt(4) × 30 + 100 = 160.
            this.range = (int)((Math.Sqrt((float)(level * 0.8))) * 30) + 100; 
        }

        private void UpdateDmg()
        {
            this.baseDamage = level + 3;
        }

        private void UpdateHP()
        {
            // Adds 29 to both maximum and current health, so a level-up also heals by that amount.
            this.maxHealth += 29;
            this.health += 29;
        }

        public int getSpeed()
        {
            int tempSpeed = this.speed;
            foreach (Item i in this.items)
            {
                tempSpeed += i.speedIncrement;
            }
            return tempSpeed;
        }

        public override void Update(GameTime gameTime)
        {
            this.aaSprite.Update(gameTime);

            this.fSpeedDelayTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Movement happens only when the speed timer passes its delay, so speed is pixels per
            // tick of that timer, not per frame.
            if (this.fSpeedDelayTimer > fSpeedChangeDelay)
            {
                float oldX = this.X;
                float oldY = this.Y;
                float diagonal = 1;
                // With two or more of W, A, S and D held, each step is scaled by 0.707 so diagonal
                // motion is not faster; opposite keys also count.
                if (Convert.ToInt32(KeyboardControl.KeyDown(Keys.W)) +
                    Convert.ToInt32(KeyboardControl.KeyDown(Keys.A)) +
                    Convert.ToInt32(KeyboardControl.KeyDown(Keys.S)) +
                    Convert.ToInt32(KeyboardControl.KeyDown(Keys.D)) > 1) { diagonal = 0.707f; }


                if (KeyboardControl.KeyDown(Keys.S))
                {
                    this.Y += this.getSpeed()*diagonal;
                    // Each axis is moved and checked on its own, so a blocked axis is undone while
                    // the other still moves, letting the player slide along obstacles.
                    if (this.fCollisionWithMap() || fCollisionWithBarrack() || fCollisionWithTower())
                        this.Y = oldY;
                }
                if (KeyboardControl.KeyDown(Keys.W))
                {
                    this.Y -= this.getSpeed()*diagonal;
                    if (this.fCollisionWithMap() || fCollisionWithBarrack() || fCollisionWithTower())
                        this.Y = oldY;

                }
                if (KeyboardControl.KeyDown(Keys.A))
                {
                    this.X -= this.getSpeed()*diagonal;

                    if (this.fCollisionWithMap() || fCollisionWithBarrack() || fCollisionWithTower())
                        this.X = oldX;
                }
                if (KeyboardControl.KeyDown(Keys.D))
                {
                    this.X += this.getSpeed()*diagonal;
                    if (this.fCollisionWithMap() || fCollisionWithBarrack() || fCollisionWithTower())
                        this.X = oldX;
                }

                // Keeps the whole sprite inside the map texture bounds.
                this.X = MathHelper.Clamp(this.X, 0, InGameScreen.map.Width - this.Width);
                this.Y = MathHelper.Clamp(this.Y, 0, InGameScreen.map.Height - this.Height);
                this.fSpeedDelayTimer = 0;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 vectorTemp = this.getDrawVector();
            
            Vector2 mouseVector = new Vector2(Game1.MouseX - this.getDrawVector().X - 25, Game1.MouseY - this.getDrawVector().Y - 33);
            // The sprite is drawn at the pivot with origin (25, 33), so it rotates around that
            // point; the angle is the atan2 of the mouse offset plus a quarter turn.
            aaSprite.Draw(spriteBatch, (int)vectorTemp.X + 25, (int)vectorTemp.Y + 33, false, (float)Math.Atan2(mouseVector.Y,mouseVector.X) + (float)(Math.PI / 2), new Vector2(25, 33));
            
            spriteBatch.Draw(InGameScreen.healthBlack, new Rectangle((int)vectorTemp.X, (int)vectorTemp.Y - 10, Width, 7), Color.Chocolate);
            // The full-width red strip lies under the green one, so lost health shows as red;
            // unlike a building's, the player's bar is always shown.
            spriteBatch.Draw(InGameScreen.healthRed, new Rectangle((int)vectorTemp.X + 1, (int)vectorTemp.Y - 9, Width - 2, 5), Color.Chocolate);
            spriteBatch.Draw(InGameScreen.healthGreen, new Rectangle((int)vectorTemp.X + 1, (int)vectorTemp.Y - 9, (int)((Width - 2) * (health / maxHealth)), 5), Color.Chocolate);

            if (leveledUp)
            {
                // The level-up text timer advances in Draw and hides the text after 2 seconds.
                this.lvlUpTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (lvlUpTimer > 2)
                {
                    this.lvlUpTimer = 0;
                    this.leveledUp = false;
                }
                spriteBatch.DrawString(Game1.spriteFont, "LEVEL UP!!!",
                                        new Vector2(this.getDrawVector().X + 65, this.getDrawVector().Y + 15), Color.White);
            }
        }

        public override void Fire()
        {
            Texture2D projectileTexture = InGameScreen.BulletTexture01;
            // Bullet look by level: the second texture from level 5, and the third from level 10
            // or as soon as any item adds damage.
            if (level >= 5)
            {
                projectileTexture = InGameScreen.BulletTexture02;
            }
            if (level >= 10 || GetBonusDmg() > 0)
            {
                projectileTexture = InGameScreen.BulletTexture03;
            }
            
            Vector2 projectilePosition = new Vector2(this.absolutePosition.X + 25, this.absolutePosition.Y + 33);
            Vector2 drawPositionVector = this.getDrawVector();
            Vector2 projectileVectorDirection = new Vector2(Game1.MouseX - drawPositionVector.X - 25, Game1.MouseY - drawPositionVector.Y - 33);
            if (projectileVectorDirection.Length() < 0.1f) return;
            projectileVectorDirection.Normalize();
            // Starts the bullet 33 pixels out from the pivot along the aim direction.
            projectilePosition += projectileVectorDirection * 33;
            Projectile projectile = new Projectile(projectilePosition, projectileVectorDirection, projectileTexture);
            // Speed is 3 plus the player's movement speed. Damage is (int)(sqrt(level) × 5) plus
            // level + 3 plus item damage, so at level 4 with no items it is 10 + 7 = 17.
            projectile.projectileSpeed = 5 + InGameScreen.player.getSpeed() - 2;
            projectile.range = this.GetRange();
            projectile.baseDamage = (int)(Math.Sqrt(level)*5) + this.GetDamage();
            InGameScreen.projectiles.Add(projectile);
        }

        public bool fCollisionWithBarrack()
        {
            // Circle test from the pivot to each barrack centre, radius 135; the tower test below
            // uses radius 110. Neither checks pixels.
            Vector2 playerCenter = this.absolutePosition + new Vector2(25, 33);
            foreach (Barrack barrack in InGameScreen.barracks)
            {
                Vector2 direction = new Vector2(barrack.getCenter().X - playerCenter.X, barrack.getCenter().Y - playerCenter.Y);
                if (direction.Length() < 135)
                    return true;
            }
            return false;
        }

        public bool fCollisionWithTower()
        {
            Vector2 playerCenter = this.absolutePosition + new Vector2(25, 33);
            foreach (Tower tower in InGameScreen.towers)
            {
                Vector2 direction = new Vector2(tower.getCenter().X - playerCenter.X, tower.getCenter().Y - playerCenter.Y);
                if (direction.Length() < 110)
                    return true;
            }
            return false;
        }
    }
}
