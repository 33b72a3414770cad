namespace PatternEditor
{
    /// <summary>
    /// One shot on its rail; Main_pattern.updatePatternCoord moves it one tick in place.
    /// </summary>
    class Projectile
    {
        public int used;
        public vec2 position, origin, scale, vector;
        public short pattern, tick;
        public float speed, progress;
        public float[] argument, arguments;
    }
}
