/*
 * Play: walking and what stops it, firing toward the cursor and where shots end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Hackathon.GameObjects;
using Hackathon.Screens;
using static Hackathon.Tests.TestGame;

namespace Hackathon.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Writes straight into the map's overlay colours, which are indexed row by row by overlay
        /// width, so the area must lie inside the overlay. White marks a wall; the tests paint
        /// black back afterwards.
        /// </summary>
        static void PaintOverlay(Rectangle area, Color color)
        {
            for (int y = area.Top; y < area.Bottom; ++y)
                for (int x = area.Left; x < area.Right; ++x)
                    InGameScreen.map.mapOverlayColors[y * InGameScreen.map.mapOverlay.Width + x] = color;
        }

        [Fact]
        public void PlayerWalksWithWasdUntilWallsBarracksAndTowersStopHim()
        {
            Run(game =>
            {
                Start("QUEST");
                Player player = InGameScreen.player;
                Vector2 start = player.absolutePosition;
                Hold(Keys.D);
                Frame();
                // Each frame moves the player 3 pixels. Hold swaps D for W, so the second frame
                // moves only upward.
                Assert.Equal(start + new Vector2(3, 0), player.absolutePosition);
                Hold(Keys.W);
                Frame();
                Assert.Equal(start + new Vector2(3, -3), player.absolutePosition);

                // A wall 10 pixels wide and as tall as the player sits against his right edge, so
                // pressing D must not move him at all.
                Rectangle wall = new Rectangle((int)player.X + player.Width, (int)player.Y, 10, player.Height);
                PaintOverlay(wall, Color.White);
                try
                {
                    Hold(Keys.D);
                    Frame();
                    Assert.Equal(start + new Vector2(3, -3), player.absolutePosition);
                }
                finally
                {
                    PaintOverlay(wall, Color.Black);
                }

                // Pivot 136 pixels left of a barrack's centre, then 111 left of a tower's.
                Vector2 barrack = InGameScreen.barracks[2].getCenter();
                // The player's pivot lies 25 and 33 pixels from his corner. This places it 136
                // pixels left of the barrack's centre, where one frame of D leaves him in place.
                player.absolutePosition = barrack - new Vector2(136 + 25, 33);
                Hold(Keys.D);
                Frame();
                Assert.Equal(barrack - new Vector2(136 + 25, 33), player.absolutePosition);
                Vector2 tower = InGameScreen.towers[0].getCenter();
                // D is still held from before, now 111 pixels left of a tower's centre.
                player.absolutePosition = tower - new Vector2(111 + 25, 33);
                Frame();
                Assert.Equal(tower - new Vector2(111 + 25, 33), player.absolutePosition);
            });
        }

        [Fact]
        public void LeftMouseFiresTowardTheCursorAndShotsEndAtRangeOrWall()
        {
            Run(game =>
            {
                Start("QUEST");
                Frame(0.3);
                Player player = InGameScreen.player;
                // The cursor goes 200 pixels right of the pivot on the same row, so the shot's
                // direction comes out exactly (1, 0).
                Vector2 pivot = player.getDrawVector() + new Vector2(25, 33);
                Button("mousedown 1", (int)pivot.X + 200, (int)pivot.Y);
                Frame();
                Button("mouseup 1");
                Projectile shot = Assert.Single(InGameScreen.projectiles);
                Assert.True(shot.isPlayer);
                Assert.Equal(new Vector2(1, 0), shot.direction);
                Assert.Equal(player.GetRange(), shot.range);
                // The player's sprite strip is expected to count 11 frames on the frame of the
                // shot and 31 on the next.
                Assert.Equal(11, player.aaSprite.iFrameCount);

                Frame();
                Assert.Equal(31, player.aaSprite.iFrameCount);
                Assert.True(shot.position.X > player.X + 25 + 33);
                // Putting the shot one pixel beyond its range from startPosition makes the next
                // frame drop it.
                shot.position = shot.startPosition + new Vector2(shot.range + 1, 0);
                Frame();
                Assert.Empty(InGameScreen.projectiles);

                Rectangle wall = new Rectangle(500, 500, 20, 20);
                PaintOverlay(wall, Color.White);
                try
                {
                    // The shot starts 5 pixels inside the painted wall, so its opaque pixels lie
                    // on white and one frame removes it.
                    InGameScreen.projectiles.Add(new Projectile(new Vector2(505, 505), new Vector2(1, 0), InGameScreen.BulletTexture01));
                    Frame();
                    Assert.Empty(InGameScreen.projectiles);
                }
                finally
                {
                    PaintOverlay(wall, Color.Black);
                }
            });
        }
    }
}
