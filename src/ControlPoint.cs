/*
 * A circular waypoint that creeps steer toward; Close is true only when a point lies strictly
 * inside Radius of Center.
 */
using Microsoft.Xna.Framework;

namespace Hackathon
{
    class ControlPoint
    {
        public Vector2 Center;
        public float Radius;
        public int index;

        public ControlPoint(Vector2 center, float radius, int ind)
        {
            Center = center;
            Radius = radius;
            index = ind;
        }

        public bool Close(Vector2 point)
        {
            float distance = (point - Center).Length();
            return distance < Radius;
        }
    }
}
