/*
 * Draws one frame of a horizontal strip of equally sized frames in a sprite sheet. The strip
 * starts at (x, y + iFrameOffsetY) in the texture; while IsAnimating, Update moves to the next
 * frame every FrameLength seconds and wraps back to the first after iFrameCount frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Hackathon.Utility
{
    class AnimatedSprite
    {
        public Texture2D t2dTexture;
        public bool IsAnimating;
        public int iFrameCount;
        public int iFrameOffsetY;
        public int Frame;
        /// <summary>
        /// Seconds each frame stays on screen.
        /// </summary>
        public float FrameLength = 0.2f;

        int iFrameOffsetX;
        int iFrameStartY;
        int iFrameWidth;
        int iFrameHeight;
        float fFrameTimer;

        public AnimatedSprite(Texture2D texture, int x, int y, int width, int height, int frameCount)
        {
            t2dTexture = texture;
            iFrameOffsetX = x;
            iFrameStartY = y;
            iFrameWidth = width;
            iFrameHeight = height;
            iFrameCount = frameCount;
            Frame = 0;
            fFrameTimer = 0f;
        }

        public void Update(GameTime gameTime)
        {
            if (!IsAnimating)
                return;
            fFrameTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (fFrameTimer > FrameLength)
            {
                fFrameTimer = 0f;
                Frame = (Frame + 1) % iFrameCount;
            }
        }

        public void Draw(SpriteBatch spriteBatch, int x, int y, bool centered)
        {
            Draw(spriteBatch, x, y, centered, 0f, Vector2.Zero);
        }

        /// <summary>
        /// Draws the current frame at (x, y), turned by rotation around origin; centered places
        /// the middle of the frame at (x, y) instead of its top-left corner.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int x, int y, bool centered, float rotation, Vector2 origin)
        {
            if (centered)
            {
                x -= iFrameWidth / 2;
                y -= iFrameHeight / 2;
            }
            Rectangle source = new Rectangle(iFrameOffsetX + Frame * iFrameWidth, iFrameStartY + iFrameOffsetY, iFrameWidth, iFrameHeight);
            spriteBatch.Draw(t2dTexture, new Vector2(x, y), source, Color.White, rotation, origin, 1f, SpriteEffects.None, 0f);
        }
    }
}
