/*
 * Start and menu: the logo gives way to the menu, and a click starts each mode.
 */
using System;
using Microsoft.Xna.Framework.Media;
using Xunit;
using Hackathon.GameObjects;
using Hackathon.Screens;
using static Hackathon.Tests.TestGame;

namespace Hackathon.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoGivesWayToMenuAfterThreeSeconds()
        {
            Run(game =>
            {
                // The logo screen is built directly because the game is already past it.
                game.currentScreen = new LogoScreen(game.Content, game.ScreenEvent);
                // The logo switches to the menu once 3 seconds have passed: 2.9 s keeps it, and
                // another 0.2 s raises the "" event.
                Frame(2.9);
                Assert.IsType<LogoScreen>(game.currentScreen);
                Frame(0.2);
                Assert.IsType<MainMenuScreen>(game.currentScreen);
            });
        }

        [Fact]
        public void MenuLeftClickStartsQuestAndRightClickStartsRush()
        {
            Run(game =>
            {
                // The "" event opens the main menu, as the logo does.
                game.ScreenEvent("", EventArgs.Empty);
                Button("mousedown 1");
                Frame();
                // A left press at the window centre starts Quest, with 5 barracks and 6 towers.
                Assert.IsType<InGameScreen>(game.currentScreen);
                Assert.False(InGameScreen.Rush);
                Assert.Equal(5, InGameScreen.barracks.Count);
                Assert.Equal(6, InGameScreen.towers.Count);

                game.ScreenEvent("", EventArgs.Empty);
                // The left button is released first so that only the right press, button 3,
                // counts. It starts Rush on the rush map with 8 barracks, no towers, 500 health, 3
                // items and music playing.
                Button("mouseup 1");
                Button("mousedown 3");
                Frame();
                Assert.True(InGameScreen.Rush);
                Assert.Equal(@"Assets\Maps\rush", InGameScreen.map.mapTexture.Name);
                Assert.Equal(8, InGameScreen.barracks.Count);
                Assert.Empty(InGameScreen.towers);
                Assert.Equal(500f, InGameScreen.player.health);
                Assert.Equal(3, InGameScreen.player.items.Count);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
            });
        }
    }
}
