/*
 * The bar in the top-left corner of the screen that shows the player's figures: level,
 * experience against the next level, money, health, damage, range and speed. Update builds the
 * text from InGameScreen.player, and Draw paints the info-bar texture with the text over it inside
 * the caller's open sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Screens;

namespace Hackathon.GameObjects
{
    class StatsBar
    {
        string text = "";

        public void Update(GameTime gameTime)
        {
            Player p = InGameScreen.player;
            text = "Level: " + p.level + "   Exp: " + p.experience + "/" + p.nextLevel + "   Money: " + p.money +
                "   Health: " + (int)p.health + "/" + (int)p.maxHealth + "   Damage: " + p.GetDamage() +
                "   Range: " + p.GetRange() + "   Speed: " + p.getSpeed();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(InGameScreen.infoTexture, Vector2.Zero, Color.White);
            spriteBatch.DrawString(Game1.spriteFont, text, new Vector2(10, 10), Color.White);
        }
    }
}
