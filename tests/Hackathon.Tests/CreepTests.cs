/*
 * Creeps: barracks spawn them up to the limit, they chase in Rush, and a kill pays.
 */
using Microsoft.Xna.Framework;
using Xunit;
using Hackathon.GameObjects;
using Hackathon.Screens;
using static Hackathon.Tests.TestGame;

namespace Hackathon.Tests
{
    /// <summary>
    /// Each test calls Run to get onto the game thread and then Start to open a new game screen;
    /// the helpers drive it one Update at a time.
    /// </summary>
    public class CreepTests
    {
        [Fact]
        public void BarracksSpawnCreepsUpToTheLimit()
        {
            Run(game =>
            {
                // Each barrack's spawn timer must pass 3 seconds. After 2.9 s nothing has spawned;
                // the next 0.2 s brings the timer to 3.1, and each of Quest's 5 barracks adds one
                // creep and resets its timer.
                Start("QUEST");
                Frame(2.9);
                Assert.Empty(InGameScreen.creeps);
                Frame(0.2);
                Assert.Equal(5, InGameScreen.creeps.Count);
                Creep creep = InGameScreen.creeps[0];
                // The 150-pixel bound allows for the random offset Spawn adds around the barrack's
                // centre and for its clamping to the map.
                Assert.True((creep.getCenter() - InGameScreen.barracks[0].getCenter()).Length() < 150);
                // With the limit at 6, another 3.1 s starts a second spawn round. Only the first
                // barrack to update finds room, so the count stops at 6. The finally puts the
                // shared static back to 100 for the tests that follow.
                InGameScreen.MaxNumberOfCreeps = 6;
                try
                {
                    Frame(3.1);
                    Assert.Equal(6, InGameScreen.creeps.Count);
                }
                finally
                {
                    InGameScreen.MaxNumberOfCreeps = 100;
                }
            });
        }

        [Fact]
        public void DeadCreepPaysMoneyAndExperienceAndLevelsThePlayerUp()
        {
            Run(game =>
            {
                Start("QUEST");
                Frame(3.1);
                Player player = InGameScreen.player;
                // The player is left 10 experience short of the next level. The kill's 73
                // experience later crosses that, so level 2 is expected.
                player.experience = player.nextLevel - 10;
                Creep creep = InGameScreen.creeps[0];
                // A tower's fresh shot in the slot before does not hit its own tower.
                Tower tower = InGameScreen.towers[0];
                // The tower's own shot starts at the tower's centre with isPlayer false. The test
                // expects the tower to keep full health and the shot to stay in the list.
                Projectile towerShot = new Projectile(tower.getCenter(), new Vector2(1, 0), InGameScreen.TowerBulletTexture);
                towerShot.isPlayer = false;
                InGameScreen.projectiles.Add(towerShot);
                Projectile shot = new Projectile(creep.getCenter(), new Vector2(1, 0), InGameScreen.BulletTexture01);
                shot.baseDamage = 10;
                InGameScreen.projectiles.Add(shot);
                Frame();
                // The expected 87 is the creep's 100 minus the shot's 10 and 3 more that the hit
                // takes.
                Assert.Equal(100 - 10 - 3, creep.health);
                Assert.Contains(creep, InGameScreen.creeps);
                Assert.Equal(tower.maxHealth, tower.health);
                Assert.Contains(towerShot, InGameScreen.projectiles);
                Assert.True(creep.shouldDrawHealth);
                // A minute later, whatever second the hit fell on, the bar is hidden again.
                Frame(60);
                Assert.False(creep.shouldDrawHealth);

                shot = new Projectile(creep.getCenter(), new Vector2(1, 0), InGameScreen.BulletTexture01);
                // A damage of 1000 is far above the creep's remaining 87, so one frame kills it.
                shot.baseDamage = 1000;
                InGameScreen.projectiles.Add(shot);
                int experience = player.experience;
                Frame();
                Assert.DoesNotContain(creep, InGameScreen.creeps);
                // The player starts with 100 money, as ShopTests also expects; the kill adds 93.
                Assert.Equal(100 + 93, player.money);
                Assert.Equal(experience + 73, player.experience);
                Assert.Equal(2, player.level);
            });
        }

        [Fact]
        public void CreepWithoutARouteStaysWhenItsMoveIsBlocked()
        {
            Run(game =>
            {
                Start("QUEST");
                Frame(3.1);
                Creep model = InGameScreen.creeps[0];
                Vector2 corner = new Vector2(InGameScreen.map.Width - 10, InGameScreen.map.Height - 10);
                // A creep with an empty Path has no route. It reuses a spawned creep's textures
                // and size and is placed 10 pixels inside the map's far corner, and it must keep
                // its exact position through one frame.
                Creep creep = new Creep(model.aaSprite.t2dTexture, model.overlayTexture, corner, new Path(), model.Width, model.Height);
                InGameScreen.creeps.Add(creep);
                Frame();
                Assert.Equal(corner, creep.absolutePosition);
            });
        }

        [Fact]
        public void RushCreepsChaseThePlayer()
        {
            Run(game =>
            {
                // "RUSH" sets InGameScreen.Rush before the screen is built, which makes creeps
                // head for the player.
                Start("RUSH");
                Frame(3.1);
                Creep creep = InGameScreen.creeps[0];
                float distance = (creep.getCenter() - InGameScreen.player.getCenter()).Length();
                Frame();
                // One frame must bring the creep closer to the player.
                Assert.True((creep.getCenter() - InGameScreen.player.getCenter()).Length() < distance);

                // On the player's centre it stays put.
                creep.absolutePosition += InGameScreen.player.getCenter() - creep.getCenter();
                Vector2 onPlayer = creep.absolutePosition;
                Frame();
                Assert.Equal(onPlayer, creep.absolutePosition);
            });
        }
    }
}
