/*
 * Plain 2D and 3D float vectors, copied by value as structs.
 */
namespace PatternEditor
{
    public struct vec2
    {
        public float x;
        public float y;
    }
    public struct vec3
    {
        public float x;
        public float y;
        public float z;
    }
}
