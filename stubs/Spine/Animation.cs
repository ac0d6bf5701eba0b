// Stand-in for Spine.Animation (spine-csharp 3.6/3.7): a named animation of a skeleton and its length in
// seconds; no timelines, nothing is posed.
namespace Spine
{
    public class Animation
    {
        internal readonly string name;

        internal Animation(string name, float duration)
        {
            this.name = name;
            Duration = duration;
        }

        public float Duration { get; set; }
    }
}
