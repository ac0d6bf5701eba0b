// Stand-in for UnityEngine.Color (Unity engine): an RGBA colour of floats in 0..1.
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        /// <summary>
        /// Here r, g, b, the constructor and white are internal, while in Unity they are public to
        /// game code.
        /// </summary>
        internal float r;
        internal float g;
        internal float b;
        public float a;

        internal Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        internal static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }
}
