/*
 * Stays open while the device has no network, polling every frame and closing once it is
 * reachable; cross ads are hidden meanwhile and shown again on close.
 */
using UnityEngine;

public class UINetWarning : UIWindowBase
{
    void Start()
    {
        UIManager.CancleCrossAds();
	}

	void Update ()
    {
		if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Close();
        }
	}

    public override void Close()
    {
        base.Close();
        UIManager.ShowCrossAds();
    }
}
