/*
 * Timed notice that hides the GDPR warning button, closes after five seconds, and on click opens
 * the GDPR window at page 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGDPRTips : UIWindowBase
{
	private void Start()
	{
		UIManager.Instance.Btn_GDPRWarning.gameObject.SetActive(false);
		Invoke("Close", 5);
	}


	public void ButtonEvent_Click()
	{
		Close();
		UIManager.Instance.OpenGDPRWin(2);
	}


	public override void Close()
	{
		base.Close();
		UIManager.Instance.CheckShowGDPRWarning();
	}

}
