/*
 * The shop: B opens it and 1 to 6 buy, with money, refusals and bonuses.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;
using Hackathon.GameObjects;
using Hackathon.Screens;
using static Hackathon.Tests.TestGame;

namespace Hackathon.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// B opens the shop on one frame; the number key buys on the next, after Hold has released
        /// B.
        /// </summary>
        static void Buy(Keys key)
        {
            Hold(Keys.B);
            Frame();
            Hold(key);
            Frame();
        }

        [Fact]
        public void ShopOpensWithBAndSellsItemsForMoney()
        {
            Run(game =>
            {
                Start("QUEST");
                Player player = InGameScreen.player;
                // Without the shop open, 1 buys nothing.
                Hold(Keys.D1);
                Frame();
                Assert.Equal(100, player.money);

                player.health = 50;
                // Item 1 costs 70 and adds 10 health once. It is not kept in items, and the second
                // try with 30 left is refused.
                Buy(Keys.D1);
                Assert.Equal(30, player.money);
                Assert.Equal(60, player.health);
                Assert.Empty(player.items);
                Buy(Keys.D1);
                Assert.Equal(30, player.money);

                // The money is exactly the sum of four prices. Ending at 0 with 4 items means the
                // second 2 was refused without charge.
                player.money = 1300 + 1800 + 1500 + 2200;
                int damage = player.GetDamage();
                Buy(Keys.D2);
                Assert.Equal(damage + 11, player.GetDamage());
                Buy(Keys.D2);
                Buy(Keys.D3);
                Buy(Keys.D5);
                Buy(Keys.D6);
                Assert.Equal(0, player.money);
                Assert.Equal(5, player.getSpeed());
                Assert.Equal(player.range + 200, player.GetRange());
                Assert.Equal(0.125f, player.getFiringSpeed());
                Assert.Equal(4, player.items.Count);

                Buy(Keys.D1);
                Assert.Equal(0, player.money);
            });
        }
    }
}
