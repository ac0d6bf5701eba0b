// Stand-in for UnityEngine.AnimationCurve (Unity engine): keys of (time, value), evaluated by linear
// interpolation between them (no tangents). The resource loader fills the keys.
namespace UnityEngine
{
    public class AnimationCurve
    {
        /// <summary>Key times in rising order; values[i] is the value at times[i].</summary>
        internal float[] times = new float[0];
        internal float[] values = new float[0];

        public float Evaluate(float time)
        {
            int count = times == null || values == null ? 0 : System.Math.Min(times.Length, values.Length);
            if (count == 0)
            {
                return 0f;
            }
            if (time <= times[0])
            {
                return values[0];
            }
            if (time >= times[count - 1])
            {
                return values[count - 1];
            }
            for (int i = 1; i < count; i++)
            {
                if (time <= times[i])
                {
                    float span = times[i] - times[i - 1];
                    float t = span > 0f ? (time - times[i - 1]) / span : 1f;
                    return values[i - 1] + (values[i] - values[i - 1]) * t;
                }
            }
            return values[count - 1];
        }
    }
}
