/*
 * Keeps a fixed pool of enemy slots placed on a timeline, and draws each active enemy and the
 * projectiles it has fired as of the current Time. createEnemy claims the first free slot and
 * stamps it with Time. drawEnemies then replays each projectile's motion from the tick it was
 * fired, along the Main_pattern rail it follows, using that object's update and query methods.
 * initAll or initEnemies has to fill the pool before any slot is created or drawn.
 */
using Tao.OpenGl;

namespace PatternEditor
{
    class Main_timeline
    {
        /// <summary>
        /// Current timeline tick. New enemies take it as their spawn time, and drawing compares it
        /// against each enemy's time window.
        /// </summary>
        public int Time;
        public bool playing;

        public void changeTime(int n)
        {
            Time = n;
        }

        /// <summary>
        /// Gives every slot a fresh Enemy marked unused, which discards any earlier placements.
        /// </summary>
        public void initEnemies()
        {
            for (int i = 0; i < NUMEN; i++)
            {
                Enemies[i] = new Enemy();
                Enemies[i].used = 0;
            }
        }

        public void initAll()
        {
            initEnemies();
            playing = false;
        }

        /// <summary>
        /// Only clears the used flag, so the slot's data stays and the next createEnemy may reuse
        /// it. An id outside the array throws IndexOutOfRangeException.
        /// </summary>
        public void deleteEnemy(int id)
        {
            Enemies[id].used = 0;
        }

        /// <summary>
        /// Linear search for the first free slot, returning its index, or -1 when all NUMEN slots
        /// are in use. A new enemy starts with no projectiles (number 0), rail 0, life 1000 and
        /// unit scale.
        /// </summary>
        public int createEnemy(float x, float y)
        {
            for (int i = 0; i < NUMEN; i++)
            {
                if (Enemies[i].used == 0)
                {
                    Enemies[i].used = 1;
                    Enemies[i].position.x = x;
                    Enemies[i].position.y = y;
                    Enemies[i].time = Time;
                    Enemies[i].number = 0;
                    // vec2 is a struct, so origin gets a copy of the position set just above.
                    Enemies[i].origin = Enemies[i].position;
                    Enemies[i].rail = 0;
                    Enemies[i].type = 0;
                    Enemies[i].life = 1000;
                    Enemies[i].scale.x = 1;
                    Enemies[i].scale.y = 1;
                    return i;
                }
            }
            return -1;
        }

        public void drawEnemies(Main_pattern mainclass_pattern)
        {
            for (int i = 0; i < NUMEN; i++)
            {
                // Skips unused slots and enemies outside their time window, which opens at the
                // spawn time.
                if (Enemies[i].used != 0 && Time >= Enemies[i].time && Time <= Enemies[i].time + Enemies[i].number * (Enemies[i].delay + Enemies[i].life))
                {
                    // The enemy itself is shown only until its last projectile is fired. With time
                    // 100, delay 10 and number 3, that is from tick 100 to tick 120.
                    if (Time >= Enemies[i].time && Time <= Enemies[i].time + (Enemies[i].number - 1) * Enemies[i].delay)
                    {
                        // With integer division these bounds are x between -160 and 480 and y
                        // between -720 and 240. Anything outside them is not drawn.
                        if (Enemies[i].position.x > -320 / 2 && Enemies[i].position.y < 480 / 2 && Enemies[i].position.x < 320 / 2 + 320 && Enemies[i].position.y > -480 / 2 - 480)
                        {
                            Gl.glPushMatrix();
                            Gl.glColor3f(1, 1, 0);
                            Gl.glBegin(Gl.GL_QUADS);
                            Gl.glVertex3f(Enemies[i].position.x + 15, Enemies[i].position.y + 15, 0f);
                            Gl.glVertex3f(Enemies[i].position.x + 15, Enemies[i].position.y - 15, 0f);
                            Gl.glVertex3f(Enemies[i].position.x - 15, Enemies[i].position.y - 15, 0f);
                            Gl.glVertex3f(Enemies[i].position.x - 15, Enemies[i].position.y + 15, 0f);
                            Gl.glEnd();
                            Gl.glPopMatrix();
                        }
                    }
                    for (int j = 0; j < Enemies[i].number; j++)
                    {
                        // Projectile j fires at time + j*delay and lives for life ticks. In the
                        // example above with life 50, j = 2 fires at 120 and is drawn through tick
                        // 170.
                        if (Time >= Enemies[i].time + j * Enemies[i].delay && Time <= Enemies[i].time + j * Enemies[i].delay + Enemies[i].life)
                        {
                            Projectile TempPr = new Projectile();
                            TempPr.used = 1;

                            TempPr.position = Enemies[i].position;
                            TempPr.origin = TempPr.position;
                            TempPr.pattern = (short)Enemies[i].rail;
                            TempPr.scale = Enemies[i].scale;
                            TempPr.speed = 0;
                            TempPr.progress = 0;
                            // Staggers projectiles across the rail's ticks, and the check avoids a
                            // modulo by zero.
                            if(mainclass_pattern.Rails[TempPr.pattern].maxtick!=0)
                                TempPr.tick = (short)(j % mainclass_pattern.Rails[TempPr.pattern].maxtick);
                            TempPr.argument = mainclass_pattern.patternGetArguments(TempPr.pattern, true);
                            TempPr.arguments = mainclass_pattern.Rails[TempPr.pattern].arguments;
                            TempPr.vector = mainclass_pattern.patternGetVectorCoord(TempPr.pattern, TempPr.tick, TempPr.origin, TempPr.position, TempPr.scale, true);
                            // Steps the pattern once per tick elapsed since firing, only to find
                            // where the projectile is now. At tick 130, j = 2 is stepped 10 times.
                            for (int k = 0; k < Time - (Enemies[i].time + j * Enemies[i].delay); k++)
                                mainclass_pattern.updatePatternCoord(TempPr, true);
                            if (TempPr.position.x > -320 / 2 && TempPr.position.y < 480 / 2 && TempPr.position.x < 320 / 2 + 320 && TempPr.position.y > -480 / 2 - 480)
                            {
                                // The first pass moved TempPr, so it is rebuilt from the enemy
                                // before the same steps are replayed to draw its trail.
                                TempPr.used = 1;

                                TempPr.position = Enemies[i].position;
                                TempPr.origin = TempPr.position;
                                TempPr.pattern = (short)Enemies[i].rail;
                                TempPr.scale = Enemies[i].scale;
                                TempPr.speed = 0;
                                TempPr.progress = 0;
                                if (mainclass_pattern.Rails[TempPr.pattern].maxtick != 0)
                                    TempPr.tick = (short)(j % mainclass_pattern.Rails[TempPr.pattern].maxtick);
                                TempPr.argument = mainclass_pattern.patternGetArguments(TempPr.pattern, true);
                                TempPr.arguments = mainclass_pattern.Rails[TempPr.pattern].arguments;

                                TempPr.vector = mainclass_pattern.patternGetVectorCoord(TempPr.pattern, TempPr.tick, TempPr.origin, TempPr.position, TempPr.scale, true);
                                Gl.glColor3f(1, 1, 1);
                                Gl.glBegin(Gl.GL_LINES);
                                // Each step emits one line segment, from the position before
                                // updatePatternCoord to the position after it.
                                for (int k = 0; k < Time - (Enemies[i].time + j * Enemies[i].delay); k++)
                                {
                                    Gl.glVertex3f(TempPr.position.x, TempPr.position.y, 0.1f);
                                    mainclass_pattern.updatePatternCoord(TempPr, true);
                                    Gl.glVertex3f(TempPr.position.x, TempPr.position.y, 0.1f);
                                }
                                Gl.glEnd();

                                // After the replay the position is the current one, and a 24-unit
                                // red square marks the projectile there.
                                Gl.glPushMatrix();
                                Gl.glColor3f(1, 0, 0);
                                Gl.glBegin(Gl.GL_QUADS);
                                Gl.glVertex3f(TempPr.position.x + 12, TempPr.position.y + 12, 0.1f);
                                Gl.glVertex3f(TempPr.position.x + 12, TempPr.position.y - 12, 0.1f);
                                Gl.glVertex3f(TempPr.position.x - 12, TempPr.position.y - 12, 0.1f);
                                Gl.glVertex3f(TempPr.position.x - 12, TempPr.position.y + 12, 0.1f);
                                Gl.glEnd();
                                Gl.glPopMatrix();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loop bound for every pool scan. It must not exceed the length of Enemies.
        /// </summary>
        public int NUMEN = 2048;
        public Enemy[] Enemies = new Enemy[2048];
    }
}
