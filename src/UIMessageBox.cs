/*
 * Message window used either as a dialog with an OK button or as a floating note that shows for 1
 * second, fades and closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
public class UIMessageBox : UIWindowBase
{
	public Image Im_mask;
	public Button Btn_Sure;
	public Text Text_Info;
	public Text Text_Btn;

	Coroutine Co_FloatClose;

	public void Open(string infoTxt, string btnTxt = "")
	{
		// An empty button text falls back to localized string 1016.
		if (btnTxt == string.Empty)
		{
			btnTxt = LocalizationSetting.Instance.GetString("1016");
		}
		Text_Info.text = infoTxt;
		Text_Btn.text = btnTxt;
	}

	public void OpenFloat(string infoTxt)
	{
		Text_Info.text = infoTxt;
		Text_Info.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		Im_mask.gameObject.SetActive(false);
		Btn_Sure.gameObject.SetActive(false);
		// Any running fade is stopped and undone so a new message gets its full 1 second on screen.
		if (Co_FloatClose != null)
		{
			StopCoroutine(Co_FloatClose);
		}

		m_CanvasGroup.alpha = 1;
		Co_FloatClose = StartCoroutine(FloatClose());
	}

	public static void CreatFloat(string infoTxt)
	{
		// An already open message window is reused, so a repeated note restarts its fade.
		UIMessageBox win = UIManager.Instance.GetOpenWindow<UIMessageBox>(EUIName.MessageBox);
		if (win == null)
		{
			UIManager.Instance.OpenWindow<UIMessageBox>(EUIName.MessageBox, winfloat =>
			{
				winfloat.OpenFloat(infoTxt);
			});
		}
		else
		{
			win.OpenFloat(infoTxt);
		}
	}

	public override void Close()
	{
		base.Close();
	}

	public void ButtonEvent_OK()
	{
		Close();
	}

	IEnumerator FloatClose()
	{
		yield return new WaitForSeconds(1);

		float duration = 0.5f;
		// Alpha falls from 1 to 0 over 0.5 seconds of scaled time before the window closes.
		yield return new WaitWhile(() =>
		{
			m_CanvasGroup.alpha = duration / 0.5f;
			duration -= Time.deltaTime;
			return duration > 0;
		});

		Close();
	}
}
