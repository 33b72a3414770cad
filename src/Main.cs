/*
 * Builds the editor window and ties its controls to one timeline and one set of rails. Left clicks
 * on the view place enemies, the boxes edit the enemy in the selected slot, and the slider sets
 * the timeline's time. Every edit invalidates the view, whose paint sets the playfield projection
 * and lets the timeline draw against the rails. A 16 ms timer steps the slider while playing, so
 * playback takes the same path as dragging the slider.
 */
using System;
using System.Windows.Forms;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace PatternEditor
{
    /// <summary>
    /// The editor window: the OpenGL view of the playfield, and below it the selected enemy's
    /// boxes, Delete, the time slider and Play.
    /// </summary>
    class Main : Form
    {
        public Main_timeline timeline = new Main_timeline();
        public Main_pattern pattern = new Main_pattern();
        public SimpleOpenGlControl view = new SimpleOpenGlControl();
        public FlowLayoutPanel controls = new FlowLayoutPanel();
        public NumericUpDown slot, number, delay, life, rail, scaleX, scaleY;
        public Button delete = new Button();
        public TrackBar time = new TrackBar();
        public Button play = new Button();
        public Timer timer = new Timer();

        public Main()
        {
            // Runs before the boxes are built, since the slot box takes its range from the
            // timeline's NUMEN.
            timeline.initAll();
            Text = "PatternEditor";
            ClientSize = new System.Drawing.Size(560, 860);
            view.Dock = DockStyle.Fill;
            view.Paint += viewPaint;
            view.MouseClick += viewMouseClick;
            controls.Dock = DockStyle.Bottom;
            controls.AutoSize = true;
            // The slot box has no setter: it only chooses which enemy the other boxes show and
            // edit.
            slot = box("slot", 0, timeline.NUMEN - 1, 0, null);
            slot.ValueChanged += (s, e) => showEnemy();
            number = box("number", 0, 10000, 0, (en, v) => en.number = (int)v);
            delay = box("delay", 0, 10000, 0, (en, v) => en.delay = (int)v);
            life = box("life", 0, 100000, 0, (en, v) => en.life = (int)v);
            rail = box("rail", 0, pattern.Rails.Length - 1, 0, (en, v) => en.rail = (int)v);
            controls.SetFlowBreak(rail, true);
            scaleX = box("scale x", -100, 100, 2, (en, v) => en.scale.x = (float)v);
            scaleY = box("scale y", -100, 100, 2, (en, v) => en.scale.y = (float)v);
            delete.Text = "Delete";
            delete.Click += (s, e) => { timeline.deleteEnemy((int)slot.Value); view.Invalidate(); };
            time.Maximum = 10000;
            time.TickStyle = TickStyle.None;
            time.Width = 300;
            time.ValueChanged += (s, e) => { timeline.changeTime(time.Value); view.Invalidate(); };
            play.Text = "Play";
            play.Click += (s, e) => { timeline.playing = !timeline.playing; play.Text = timeline.playing ? "Pause" : "Play"; };
            controls.Controls.AddRange(new Control[] { delete, time, play });
            // The Bottom panel, added after the Fill view, is docked first, so the view takes only
            // the space above it.
            Controls.Add(view);
            Controls.Add(controls);
            view.InitializeContexts();
            // 16 ms gives about 62 timeline ticks a second while playing.
            timer.Interval = 16;
            timer.Tick += timerTick;
            timer.Start();
        }

        /// <summary>
        /// A labelled box in the controls; a change of its value goes to the selected enemy through
        /// set.
        /// </summary>
        NumericUpDown box(string label, decimal min, decimal max, int places, Action<Enemy, decimal> set)
        {
            NumericUpDown b = new NumericUpDown { Minimum = min, Maximum = max, DecimalPlaces = places, Width = 60 };
            controls.Controls.Add(new Label { Text = label, AutoSize = true });
            controls.Controls.Add(b);
            if (set != null)
                b.ValueChanged += (s, e) => { set(timeline.Enemies[(int)slot.Value], b.Value); view.Invalidate(); };
            return b;
        }

        public void showEnemy()
        {
            Enemy en = timeline.Enemies[(int)slot.Value];
            // Each assignment fires that box's setter, which writes the same value back and
            // repaints; a value outside a box's range makes the assignment throw.
            number.Value = en.number;
            delay.Value = en.delay;
            life.Value = en.life;
            rail.Value = en.rail;
            scaleX.Value = (decimal)en.scale.x;
            scaleY.Value = (decimal)en.scale.y;
        }

        public void viewPaint(object sender, PaintEventArgs e)
        {
            Gl.glViewport(0, 0, view.Width, view.Height);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            // The playfield is 640 units wide (-160 to 480) and 960 tall (-720 to 240), with y
            // pointing up.
            Gl.glOrtho(-160, 480, -720, 240, -1, 1);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            timeline.drawEnemies(pattern);
        }

        /// <summary>
        /// A left click places an enemy at the clicked playfield point and selects its slot.
        /// </summary>
        public void viewMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Inverts the projection, flipping y because window rows grow downward: a click at a
            // quarter of the width and height gives -160 + 160 = 0 and 240 - 240 = 0.
            int id = timeline.createEnemy(-160 + e.X * 640f / view.Width, 240 - e.Y * 960f / view.Height);
            if (id < 0)
                Text = "PatternEditor: all " + timeline.NUMEN + " slots are in use";
            else
            {
                Text = "PatternEditor";
                slot.Value = id;
                // Also called directly, because setting slot to the value it already has raises no
                // ValueChanged.
                showEnemy();
            }
            view.Invalidate();
        }

        public void timerTick(object sender, EventArgs e)
        {
            // Stops at the slider's maximum; each step goes through the slider's ValueChanged, so
            // the timeline's time follows it.
            if (timeline.playing && time.Value < time.Maximum)
                time.Value++;
        }
    }
}
