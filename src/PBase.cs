/*
 * Base for scene scripts: Unity's Awake, Start and OnDestroy forward to virtual Super methods for
 * subclasses to extend. Start polls every two seconds and, once no ad is visible, shows the banner
 * and stops the poll. On destroy all DOTween tweens and 2D sound effects are stopped.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class PBase : MonoBehaviour
{
    protected Common.AdsPosition mAdPos = Common.AdsPosition.Bottom;
    
    void Awake()
    {
        SuperAwake();
    }

	void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        SuperDestroy();
    }

    protected virtual void SuperAwake()
    {
        
    }
    protected virtual void SuperStart()
    {
        InvokeRepeating("OnBannerShow", 0f, 2f);
    }

    protected virtual void SuperDestroy()
    {
        DOTween.KillAll();

        WJSound2D.StopAllEffect();
    }

    //===========================
    void LateUpdate()
	{
        // Escape is read on key release and passed to WJUtils.CallAction_Void.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            WJUtils.CallAction_Void(16, string.Empty);
        }
	}

    //===========================
    protected void OnBannerShow()
    {
        if(GameData.GetNoAds())
        {
            return;
        }

        if (!WJUtils.IsAdsVisible())
        {
            CancelInvoke("OnBannerShow");
            ShowBanner();
        }
    }

    //===========================
    //广告
    protected void ShowBanner()
    {
        Common.ShowBanner(mAdPos);
    }
    protected void HideAds()
    {
        WJUtils.HideAds();
    }
    protected void RemoveBanner()
    {
        WJUtils.RemoveAds();
    }
}
