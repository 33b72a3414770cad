using System;

namespace PatternEditor
{
    /// <summary>
    /// A bullet path: maxtick launch directions spread evenly around the circle, and arguments
    /// start angle (degrees), acceleration, top speed and turn (degrees a tick).
    /// </summary>
    class Rail
    {
        public int maxtick;
        public float[] arguments;
    }

    /// <summary>
    /// The built-in rails and the motion of a shot along them. The timeline passes true as the
    /// last argument of every call; the motion does not depend on it.
    /// </summary>
    class Main_pattern
    {
        public Rail[] Rails =
        {
            // A straight stream aimed down.
            new Rail { maxtick = 1, arguments = new float[] { 270, 0.5f, 6, 0 } },
            // An even ring of 12 directions.
            new Rail { maxtick = 12, arguments = new float[] { 0, 0.25f, 3, 0 } },
            // A spiral: each shot leaves 15 degrees on from the one before and turns half a degree
            // a tick.
            new Rail { maxtick = 24, arguments = new float[] { 90, 0.2f, 4, 0.5f } },
        };

        /// <summary>
        /// The shot's own copy of its rail's arguments.
        /// </summary>
        public float[] patternGetArguments(short pattern, bool editor)
        {
            return (float[])Rails[pattern].arguments.Clone();
        }

        /// <summary>
        /// Unit direction of the given tick, stretched by scale; maxtick 0 counts as one direction.
        /// </summary>
        public vec2 patternGetVectorCoord(short pattern, short tick, vec2 origin, vec2 position, vec2 scale, bool editor)
        {
            double angle = (Rails[pattern].arguments[0] + tick * 360.0 / Math.Max(Rails[pattern].maxtick, 1)) * Math.PI / 180;
            vec2 vector;
            vector.x = (float)Math.Cos(angle) * scale.x;
            vector.y = (float)Math.Sin(angle) * scale.y;
            return vector;
        }

        /// <summary>
        /// One tick: the speed grows by the acceleration up to the top speed, the vector turns by
        /// the turn, and the position moves by vector * speed.
        /// </summary>
        public void updatePatternCoord(Projectile shot, bool editor)
        {
            shot.progress++;
            shot.speed = Math.Min(shot.speed + shot.argument[1], shot.argument[2]);
            double turn = shot.argument[3] * Math.PI / 180;
            float x = shot.vector.x;
            shot.vector.x = (float)(x * Math.Cos(turn) - shot.vector.y * Math.Sin(turn));
            shot.vector.y = (float)(x * Math.Sin(turn) + shot.vector.y * Math.Cos(turn));
            shot.position.x += shot.vector.x * shot.speed;
            shot.position.y += shot.vector.y * shot.speed;
        }
    }
}
