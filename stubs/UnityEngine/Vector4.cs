// Stand-in for UnityEngine.Vector4 (Unity engine): four floats, as passed to Material.SetVector.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Vector4, its fields are internal and it has no operators.
    /// </summary>
    public struct Vector4
    {
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w);
        }
    }
}
