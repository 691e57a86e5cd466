/*
 * Escape back to the menu, and the M and H cheats.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;
using Hackathon.Screens;
using static Hackathon.Tests.TestGame;

namespace Hackathon.Tests
{
    public class EscapeTests
    {
        [Fact]
        public void CheatsSetMoneyAndHealthAndEscapeGoesToMenu()
        {
            Run(game =>
            {
                Start("QUEST");
                Hold(Keys.M);
                Frame();
                Assert.Equal(100000, InGameScreen.player.money);
                // Hold releases M before pressing H, so the next frame sees only H. A further
                // frame with H still held must leave the game screen in place.
                Hold(Keys.H);
                Frame();
                Assert.Equal(100000, InGameScreen.player.health);
                Assert.Equal(100000, InGameScreen.player.maxHealth);
                Frame();
                Assert.IsType<InGameScreen>(game.currentScreen);
                // Escape returns to the menu.
                Hold(Keys.Escape);
                Frame();
                Assert.IsType<MainMenuScreen>(game.currentScreen);
            });
        }
    }
}
