/*
 * Keeps six upgrades for sale and an open flag that the B key flips. While the shop is open,
 * number keys 1 to 6 pass the matching list entry to the in-game player's BuyItem, and the shop
 * then closes. Draw paints the shop texture over a half-transparent backing in the top-right
 * corner, sized from the smaller side of the viewport.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Utility;
using Hackathon.GameObjects.Items;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Hackathon.GameObjects
{
    class Shop
    {
        Texture2D texture;
        /// <summary>
        /// Order matters: Update maps key 1 to index 0 through key 6 to index 5, so the list must
        /// hold at least six entries.
        /// </summary>
        public List<Item> items;
        public bool Active;
        KeyboardControl KeyboardControl;
        public Shop(Texture2D texture)
        {
            this.texture = texture;
            items = new List<Item>();
            Active = false;
            InitializeItems();
            // Read from InGameScreen once here, so a later reassignment of
            // InGameScreen.KeyboardControl is not seen by the shop.
            KeyboardControl = Screens.InGameScreen.KeyboardControl;
        }
        /// <summary>
        /// Reads textures from InGameScreen's static fields, so those must be loaded before a Shop
        /// is constructed.
        /// </summary>
        private void InitializeItems()
        {
            items.Add(new Item(Screens.InGameScreen.PotionTexture, "Health Potion", 70, 10, 0, 0, 0));
            items.Add(new Item(Screens.InGameScreen.BlasterTexture, "Blaster", 1300, 0, 11, 0, 0));
            items.Add(new Item(Screens.InGameScreen.BootsTexture, "Boots", 1800, 0, 0, 2, 0));
            items.Add(new Item(Screens.InGameScreen.NecklaceTexture, "Necklace of Wisdom", 3000, 0, 0, 0, 0, 0, .2f));
            items.Add(new Item(Screens.InGameScreen.GogglesTexture, "Goggles", 1500, 0, 0, 0, 200, 0, 0));
            items.Add(new Item(Screens.InGameScreen.BoosterTexture, "Booster", 2200, 0, 0, 0, 0, 2, 0));
        }

        public void Update(GameTime gameTime)
        {
            // The toggle runs before the purchase checks, so B and a number key in the same Update
            // both open the shop and buy.
            if (KeyboardControl.KeyPressed(Keys.B))
            {
                Active = !Active;
            }
            if (Active)
            {
                // Because this is an else-if chain, at most one item is bought per Update, and the
                // lowest number wins if several keys register.
                if (KeyboardControl.KeyPressed(Keys.D1))
                {
                    Screens.InGameScreen.player.BuyItem(items[0]);
                    Active = false;
                }
                else if (KeyboardControl.KeyPressed(Keys.D2))
                {
                    Screens.InGameScreen.player.BuyItem(items[1]);
                    Active = false;
                }
                else if (KeyboardControl.KeyPressed(Keys.D3))
                {
                    Screens.InGameScreen.player.BuyItem(items[2]);
                    Active = false;
                }
                else if (KeyboardControl.KeyPressed(Keys.D4))
                {
                    Screens.InGameScreen.player.BuyItem(items[3]);
                    Active = false;
                }
                else if (KeyboardControl.KeyPressed(Keys.D5))
                {
                    Screens.InGameScreen.player.BuyItem(items[4]);
                    Active = false;
                }
                else if (KeyboardControl.KeyPressed(Keys.D6))
                {
                    Screens.InGameScreen.player.BuyItem(items[5]);
                    Active = false;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Scale is the smaller viewport side divided by 1500, capped at 1. A 1280x720 viewport
            // gives 720/1500 = 0.48, and only a viewport with both sides at least 1500 draws the
            // texture at full size.
            float scale = MathHelper.Min(Game1.ViewportY, Game1.ViewportX);
            scale /= 1500;
            scale = MathHelper.Clamp(scale, 0, 1);
            // The rectangle's right edge sits on the viewport's right edge and its top at y = 0.
            Rectangle rect = new Rectangle(Game1.ViewportX - (int)(texture.Width * scale), 0, (int)(texture.Width * scale), (int)(texture.Height * scale));
            // Expects the caller to have already called SpriteBatch.Begin. healthBlack is
            // stretched to the same rectangle at half opacity as a backing for the shop texture.
            spriteBatch.Draw(Screens.InGameScreen.healthBlack, rect, Color.White * .5f);
            spriteBatch.Draw(texture, rect, Color.White);
        }
    }
}
