// Stand-in for Spine.AtlasRegion (spine-csharp 3.6/3.7): a rectangle of an atlas page an attachment shows
// (pixel size and UVs).
namespace Spine
{
    public class AtlasRegion
    {
        internal string name;

        public AtlasPage page;
        public int index;
        public int x;
        public int y;
        public int width;
        public int height;
        public int originalWidth;
        public int originalHeight;
        public float u;
        public float v;
        public float u2;
        public float v2;
        public bool rotate;

        public AtlasRegion()
        {
        }
    }
}
