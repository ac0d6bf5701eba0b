/*
 * Deactivates its GameObject at Awake unless the app platform equals IgnorePlatform.
 */
using UnityEngine;

public class PlatformHide : MonoBehaviour {

    public PlatformVersion IgnorePlatform;

    void Awake()
    {
        if(GameSetting.AppPlatform != IgnorePlatform)
        {
            gameObject.SetActive(false);
        }
    }
}
