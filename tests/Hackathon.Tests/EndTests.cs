/*
 * The ends of a game: shots at the player and game over, and both ways to win.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Hackathon.GameObjects;
using Hackathon.Screens;
using static Hackathon.Tests.TestGame;

namespace Hackathon.Tests
{
    public class EndTests
    {
        /// <summary>
        /// Drops a 100000-damage shot on the point and runs one frame. Shots are player-owned by
        /// default, and 100000 is far above any health met here, such as the final barrack's 5000.
        /// </summary>
        static void Shoot(Vector2 at)
        {
            Projectile shot = new Projectile(at, new Vector2(1, 0), InGameScreen.BulletTexture01);
            shot.baseDamage = 100000;
            InGameScreen.projectiles.Add(shot);
            Frame();
        }

        [Fact]
        public void TowersAndCreepsShootThePlayerUntilGameOverThenSpaceGoesToMenu()
        {
            Run(game =>
            {
                Start("QUEST");
                Frame(3.1);
                Player player = InGameScreen.player;
                Tower tower = InGameScreen.towers[0];
                // The player is placed 250 pixels right of the tower's corner. Clearing the list
                // first lets Assert.Single find only the shot the tower fires within 0.2 s.
                player.absolutePosition = tower.absolutePosition + new Vector2(250, 0);
                InGameScreen.projectiles.Clear();
                Frame(0.2);
                Projectile shot = Assert.Single(InGameScreen.projectiles);
                Assert.False(shot.isPlayer);
                Assert.Same(InGameScreen.TowerBulletTexture, shot.texture);

                player.absolutePosition = new Vector2(1109, 3065);
                Creep creep = InGameScreen.creeps[0];
                // The player is moved to (1109, 3065), away from the tower, and the creep goes 150
                // pixels to his right, inside the creep range of 400 that Barrack.Spawn sets. The
                // creep fires once its 1-second delay passes, so 1.1 s gives a single creep shot.
                creep.absolutePosition = player.absolutePosition + new Vector2(150, 0);
                InGameScreen.projectiles.Clear();
                Frame(1.1);
                shot = Assert.Single(InGameScreen.projectiles);
                Assert.False(shot.isPlayer);
                Assert.Same(creep.bulletTexture, shot.texture);

                float health = player.health;
                // With a zero direction the shot stays on the player. The expected loss is the
                // shot's default 5 plus player.baseDamage, and the hit removes the shot.
                shot.position = player.absolutePosition + new Vector2(20, 20);
                shot.direction = Vector2.Zero;
                Frame();
                Assert.Equal(health - 5 - player.baseDamage, player.health);
                Assert.Empty(InGameScreen.projectiles);

                // At 1 health, any enemy shot ends the game through the "LOSE" event. The
                // game-over screen stays through a frame with no keys and goes to the menu once
                // Space is held.
                player.health = 1;
                shot = new Projectile(player.absolutePosition + new Vector2(20, 20), Vector2.Zero, InGameScreen.BulletTexture);
                shot.isPlayer = false;
                InGameScreen.projectiles.Add(shot);
                Frame();
                Assert.IsType<GameOverScreen>(game.currentScreen);
                Frame();
                Assert.IsType<GameOverScreen>(game.currentScreen);
                Hold(Keys.Space);
                Frame();
                Assert.IsType<MainMenuScreen>(game.currentScreen);
            });
        }

        [Fact]
        public void FinalBarrackIsLockedUntilItsGuardiansFallAndDestroyingItWins()
        {
            Run(game =>
            {
                Start("QUEST");
                Barrack final = InGameScreen.barracks.Single(b => b.overlayTexture == InGameScreen.barrackGlavniTexture);
                // While its guardians stand, the final barrack takes no damage from the shot and
                // keeps its 5000 health.
                Shoot(final.getCenter());
                Assert.Equal(5000, final.health);
                InGameScreen.projectiles.Clear();

                // ToList copies the guardians first, because each Shoot destroys a tower and
                // changes InGameScreen.towers during the loop.
                foreach (Tower guardian in InGameScreen.towers.Where(t => t.aaSprite.t2dTexture == InGameScreen.towerGlavnaTexture).ToList())
                {
                    Assert.True(InGameScreen.guardianTowers > 0);
                    Shoot(guardian.getCenter());
                }
                Assert.Equal(0, InGameScreen.guardianTowers);
                // Quest starts with 6 towers, so 2 are left once the guardians fall.
                Assert.Equal(2, InGameScreen.towers.Count);
                Assert.IsType<InGameScreen>(game.currentScreen);

                // Destroying an ordinary barrack leaves 4 of the 5 and does not win; only the
                // final barrack does.
                Shoot(InGameScreen.barracks[0].getCenter());
                Assert.Equal(4, InGameScreen.barracks.Count);
                Assert.IsType<InGameScreen>(game.currentScreen);
                Shoot(final.getCenter());
                Assert.IsType<WinScreen>(game.currentScreen);
            });
        }

        [Fact]
        public void RushIsWonOnceNoBarrackCreepOrShotIsLeft()
        {
            Run(game =>
            {
                Start("RUSH");
                Frame(3.1);
                // Rush has 8 barracks, and after 3.1 s one creep from each. Removing 7 of each
                // leaves one barrack and one creep.
                InGameScreen.barracks.RemoveRange(1, 7);
                InGameScreen.creeps.RemoveRange(0, 7);
                Shoot(InGameScreen.barracks[0].getCenter());
                Assert.Empty(InGameScreen.barracks);
                // With the creep still alive, the last barrack's fall does not win.
                Assert.IsType<InGameScreen>(game.currentScreen);
                InGameScreen.creeps.Clear();
                // A single stray shot still keeps the game going; the win comes on the first frame
                // with no barrack, creep or shot left.
                InGameScreen.projectiles.Add(new Projectile(new Vector2(100, 100), new Vector2(1, 0), InGameScreen.BulletTexture));
                Frame();
                Assert.IsType<InGameScreen>(game.currentScreen);
                InGameScreen.projectiles.Clear();
                Frame();
                Assert.IsType<WinScreen>(game.currentScreen);
            });
        }
    }
}
