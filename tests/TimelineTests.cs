/*
 * Checks that createEnemy stamps the current time and default fields, takes the lowest free slot,
 * reuses a deleted one, and returns -1 once all NUMEN slots are used.
 */
using Xunit;

namespace PatternEditor
{
    public class TimelineTests
    {
        [Fact]
        public void createEnemyTakesFirstFreeSlotUntilAllAreInUse()
        {
            Main_timeline timeline = new Main_timeline();
            timeline.initAll();
            timeline.changeTime(7);
            Assert.Equal(0, timeline.createEnemy(10, 20));
            Enemy enemy = timeline.Enemies[0];
            Assert.Equal(new[] { 1, 7, 0, 0, 1000 }, new[] { enemy.used, enemy.time, enemy.number, enemy.rail, enemy.life });
            Assert.Equal(new[] { 10f, 20f, 10f, 20f, 1f, 1f }, new[] { enemy.position.x, enemy.position.y, enemy.origin.x, enemy.origin.y, enemy.scale.x, enemy.scale.y });
            Assert.Equal(1, timeline.createEnemy(0, 0));
            timeline.deleteEnemy(0);
            // The deleted slot 0 is taken again before any higher slot.
            Assert.Equal(0, timeline.createEnemy(0, 0));
            for (int i = 2; i < timeline.NUMEN; i++)
                Assert.Equal(i, timeline.createEnemy(0, 0));
            // Every slot is now in use.
            Assert.Equal(-1, timeline.createEnemy(0, 0));
        }
    }
}
