/*
 * Drives the editor window through its handlers and public controls, then reads back what OpenGL
 * drew to check placement, shot motion, slot handling and the play timer.
 */
using System;
using System.Windows.Forms;
using Tao.OpenGl;
using Xunit;

namespace PatternEditor
{
    public class MainTests
    {
        /// <summary>
        /// Colour at playfield point (x, y) of the frame that viewPaint drew.
        /// </summary>
        static int[] pixel(Main main, double x, double y)
        {
            byte[] rgb = new byte[3];
            // Maps a playfield point back to window pixels with the view's projection;
            // glReadPixels counts rows from the bottom, so y is offset from -720 instead of
            // flipped.
            Gl.glReadPixels((int)((x + 160) * main.view.Width / 640), (int)((y + 720) * main.view.Height / 960), 1, 1, Gl.GL_RGB, Gl.GL_UNSIGNED_BYTE, rgb);
            return new int[] { rgb[0], rgb[1], rgb[2] };
        }

        [Fact]
        public void clickPlacesEnemyAndViewDrawsItsShotsOnTheRail()
        {
            using (Main main = new Main())
            {
                main.Show();
                Assert.Equal(0, main.timeline.Time);
                Assert.All(main.timeline.Enemies, enemy => Assert.Equal(0, enemy.used));
                // A click at a quarter of the view's width and height lands on playfield point (0,
                // 0).
                main.viewMouseClick(null, new MouseEventArgs(MouseButtons.Left, 1, main.view.Width / 4, main.view.Height / 4, 0));
                Enemy placed = main.timeline.Enemies[0];
                Assert.InRange(placed.position.x, -1, 1);
                Assert.InRange(placed.position.y, -1, 1);
                main.number.Value = 2;
                main.delay.Value = 30;
                main.life.Value = 50;
                main.rail.Value = 1;
                main.time.Value = 29;

                float[] rail = main.pattern.Rails[1].arguments;
                // Rail 1 starts at angle 0 and never turns, so the first shot moves along +x:
                // speed climbs by 0.25 to 3 in 12 ticks (19.5 units), then 17 more ticks at 3 give
                // x = 70.5.
                double speed = 0, x = placed.position.x, y = placed.position.y, angle = rail[0] * Math.PI / 180;
                for (int k = 0; k < 29; k++)
                {
                    speed = Math.Min(speed + rail[1], rail[2]);
                    x += Math.Cos(angle) * speed;
                    y += Math.Sin(angle) * speed;
                }
                // viewPaint draws into the current context, and pixel reads back from that same
                // context.
                main.view.MakeCurrent();
                main.viewPaint(null, null);
                Assert.Equal(new[] { 255, 255, 0 }, pixel(main, placed.position.x, placed.position.y));
                Assert.Equal(new[] { 255, 0, 0 }, pixel(main, x, y));

                // Both shots live 50 ticks, the second starting at 30, so by 81 the test expects
                // nothing at all to be drawn.
                main.time.Value = 81;
                main.viewPaint(null, null);
                byte[] frame = new byte[main.view.Width * main.view.Height * 3];
                Gl.glReadPixels(0, 0, main.view.Width, main.view.Height, Gl.GL_RGB, Gl.GL_UNSIGNED_BYTE, frame);
                Assert.All(frame, b => Assert.Equal(0, b));

                while (main.timeline.createEnemy(0, 0) >= 0)
                {
                }
                main.viewMouseClick(null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Contains("in use", main.Text);
                // Slots filled by createEnemy(0, 0) keep number 0.
                main.slot.Value = 5;
                Assert.Equal(0, main.number.Value);
                main.delete.PerformClick();
                main.slot.Value = 0;
                // The freed slot 5 is now the first free one, so the click takes it and moves the
                // slot box there.
                main.viewMouseClick(null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(5, main.slot.Value);
                Assert.Equal(1, main.timeline.Enemies[5].used);
            }
        }

        [Fact]
        public void timerMovesTimeOnlyWhilePlaying()
        {
            using (Main main = new Main())
            {
                main.Show();
                // The editor starts paused, so this tick leaves the time at 0.
                main.timerTick(null, null);
                Assert.Equal(0, main.timeline.Time);
                main.play.PerformClick();
                main.timerTick(null, null);
                Assert.Equal(1, main.timeline.Time);
                Assert.Equal(1, main.time.Value);
                main.play.PerformClick();
                main.timerTick(null, null);
                Assert.Equal(1, main.timeline.Time);
            }
        }
    }
}
