// Stand-in for the Unity engine's Rect and Bounds: 2D rectangles and 3D axis-aligned boxes.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    public struct Bounds
    {
        Vector3 c, ext;
        public Bounds(Vector3 center, Vector3 size) { c = center; ext = size * 0.5f; }
        public Vector3 center { get { return c; } set { c = value; } }
        public Vector3 size { get { return ext * 2f; } }
        public Vector3 extents { get { return ext; } }
        public Vector3 min { get { return c - ext; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return c + ext; } set { SetMinMax(min, value); } }
        public void SetMinMax(Vector3 lo, Vector3 hi) { ext = (hi - lo) * 0.5f; c = lo + ext; }
        public void Encapsulate(Vector3 p)
        {
            SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        }
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
    }
}
