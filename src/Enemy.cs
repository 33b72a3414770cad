namespace PatternEditor
{
    /// <summary>
    /// One timeline slot: where and when the enemy appears, and how it fires number shots, delay
    /// ticks apart, each living life ticks along Main_pattern.Rails[rail].
    /// </summary>
    class Enemy
    {
        public int used, time, number, delay, life, rail, type;
        public vec2 position, origin, scale;
    }
}
