/*
 * Checks the rail math on hand-built rails: where each tick's direction points, and how a shot
 * speeds up and turns tick by tick.
 */
using System;
using Xunit;

namespace PatternEditor
{
    public class PatternTests
    {
        [Fact]
        public void vectorSpreadsTicksAroundTheCircleStretchedByScale()
        {
            Main_pattern pattern = new Main_pattern();
            pattern.Rails = new[] { new Rail { maxtick = 4, arguments = new float[] { 90, 0, 0, 0 } }, new Rail { maxtick = 0, arguments = new float[] { 0, 0, 0, 0 } } };
            vec2 scale = new vec2 { x = 2, y = 3 };
            // Rail 0, tick 2: 90 + 2 * 360 / 4 = 270 degrees, giving (0, -1), stretched to (0,
            // -3).
            vec2 vector = pattern.patternGetVectorCoord(0, 2, scale, scale, scale, true);
            Assert.Equal(0, vector.x, 4);
            Assert.Equal(-3, vector.y, 4);
            // maxtick 0 counts as 1, so tick 1 is a full 360 degrees, giving (1, 0), stretched to
            // (2, 0).
            vector = pattern.patternGetVectorCoord(1, 1, scale, scale, scale, true);
            Assert.Equal(2, vector.x, 4);
            Assert.Equal(0, vector.y, 4);
        }

        [Fact]
        public void updateAcceleratesToTopSpeedAndTurns()
        {
            Main_pattern pattern = new Main_pattern();
            pattern.Rails[0].arguments = new float[] { 0, 1, 2.5f, 90 };
            Projectile shot = new Projectile { vector = new vec2 { x = 1 } };
            shot.argument = pattern.patternGetArguments(0, true);
            // Changed after the copy was taken, so the shot keeps top speed 2.5.
            pattern.Rails[0].arguments[2] = 100;
            // The vector turns 90 degrees before each move: (0, 1) at speed 1, (-1, 0) at speed 2,
            // (0, -1) at speed 2.5.
            float[][] expected = { new float[] { 1, 0, 1 }, new float[] { 2, -2, 1 }, new float[] { 2.5f, -2, -1.5f } };
            foreach (float[] step in expected)
            {
                pattern.updatePatternCoord(shot, true);
                Assert.Equal(step[0], shot.speed);
                Assert.Equal(step[1], shot.position.x, 4);
                Assert.Equal(step[2], shot.position.y, 4);
            }
            Assert.Equal(3, shot.progress);
        }
    }
}
