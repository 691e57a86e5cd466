/*
 * Holds an ordered list of ControlPoint waypoints: Add appends to it, Get reads by position and
 * Count gives its length.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Hackathon.Utility;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Hackathon.GameObjects
{
    class Path
    {
        /// <summary>
        /// Public, so callers can also change the list directly, bypassing Add.
        /// </summary>
        public List<ControlPoint> list;

        public Path()
        {
            list = new List<ControlPoint>();
        }

        public void Add(ControlPoint ControlPoint)
        {
            list.Add(ControlPoint);
        }

        public ControlPoint Get(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the List
            // indexer.
            return list[index];
        }

        public int Count { get { return list.Count; } }
    }
}
