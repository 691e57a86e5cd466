/*
 * An upgrade sold in the shop. The texture is what the shop shows for it; the other fields are
 * the bonuses Player adds up while he owns it, and hpRegeneration the health it gives once when
 * bought.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Hackathon.GameObjects.Items
{
    class Item
    {
        public Texture2D texture;
        public string name;
        public int price;
        public int hpRegeneration;
        public int dmgIncrement;
        public int speedIncrement;
        public int range;
        /// <summary>
        /// Divides the player's time between shots; values of 0.1 or less are ignored.
        /// </summary>
        public float fireSpeedAmplify;
        /// <summary>
        /// Share of each kill's experience added on top, so .2 gives 20 percent more.
        /// </summary>
        public float expAmplify;

        public Item(Texture2D texture, string name, int price, int hpRegeneration, int dmgIncrement, int speedIncrement, int range, float fireSpeedAmplify = 0, float expAmplify = 0)
        {
            this.texture = texture;
            this.name = name;
            this.price = price;
            this.hpRegeneration = hpRegeneration;
            this.dmgIncrement = dmgIncrement;
            this.speedIncrement = speedIncrement;
            this.range = range;
            this.fireSpeedAmplify = fireSpeedAmplify;
            this.expAmplify = expAmplify;
        }
    }
}
