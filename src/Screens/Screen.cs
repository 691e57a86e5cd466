/*
 * Base screen storing an event handler from its owner for subclasses to invoke; subclasses
 * override the empty Update and Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Hackathon.Screens
{
    class Screen
    {
        protected EventHandler ScreenEvent;

        public Screen(EventHandler theScreenEvent)
        {
            ScreenEvent = theScreenEvent;
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        }
    }
}
