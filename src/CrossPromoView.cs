/*
 * Keeps one persistent cross-promotion object and forwards readiness, show and hide calls to the
 * CrossPromo API through a private abstract interface. Init creates that object once and gives it
 * its implementation, and callers then use _instance. Every public method checks the
 * implementation for null first, so an instance without one reports not ready and ignores show and
 * hide.
 */
using UnityEngine;

public class CrossPromoView : MonoBehaviour
{
    public static CrossPromoView _instance = null;
    
    private CrossPromoInterface _crossPromoImpl;

    public static void Init()
    {
        // Unity's object test is false for a destroyed object as well as for null, so Init
        // rebuilds the instance if it was destroyed. A second call while it still exists does
        // nothing.
        if (!_instance)
        {
            _instance = new GameObject("CrossPromoObj").AddComponent<CrossPromoView>();
            _instance._crossPromoImpl = new NativeCrossPromo();
            // Keeps the object alive across scene loads.
            DontDestroyOnLoad(_instance.gameObject);
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public bool IsReady()
    {
        if (_crossPromoImpl == null)
        {
            return false;
        }
        return _crossPromoImpl.IsReady();
    }


    /// <summary>
    /// feedList chooses the view. The feed list uses titleFontColor and ignores rotation, and the
    /// plain view uses rotation and ignores titleFontColor.
    /// </summary>
    public void Show(float x, float y, float width, float height, float rotation, bool feedList = false, string titleFontColor = "")
    {
        if (_crossPromoImpl == null)
        {
            return;
        }
        if (feedList)
        {
            _crossPromoImpl.ShowFeedList(x, y, width, height, titleFontColor);
        }
        else
        {
            _crossPromoImpl.Show(x, y, width, height, rotation);
        }
    }

    /// <summary>
    /// The two views are hidden by separate calls, so pass the same feedList value that was used
    /// for Show.
    /// </summary>
    public void Hide(bool feedList = false)
    {
        if (_crossPromoImpl == null)
        {
            return;
        }
        if (feedList)
        {
            _crossPromoImpl.HideFeedList();
        }
        else
        {
            _crossPromoImpl.Hide();
        }
    }

    /// <summary>
    /// Gives the view one set of methods to call. NativeCrossPromo is the implementation assigned
    /// in Init.
    /// </summary>
    private abstract class CrossPromoInterface
    {
        public abstract bool IsReady();
        public abstract void Show(float x, float y, float width, float height, float rotation);
        public abstract void Hide();
        public abstract void ShowFeedList(float x, float y, float width, float height, string titleFontColor);
        public abstract void HideFeedList();
    }

    // Hands the view on to the SDK's native cross-promotion view.
    private class NativeCrossPromo : CrossPromoInterface
    {
        public override bool IsReady()
        {
            return CrossPromo.IsReady();
        }

        public override void Show(float x, float y, float width, float height, float rotation)
        {
            CrossPromo.Show(x, y, width, height, rotation);
        }

        public override void Hide()
        {
            CrossPromo.Hide();
        }

        public override void ShowFeedList(float x, float y, float width, float height, string titleFontColor)
        {
            CrossPromo.ShowFeedList(x, y, width, height, titleFontColor);
        }

        public override void HideFeedList()
        {
            CrossPromo.HideFeedList();
        }
    }
}
