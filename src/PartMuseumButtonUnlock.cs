/*
 * Unlock button that floats over a museum exhibit, following the exhibit's world-space anchor each
 * frame and buying the exhibit with coins when clicked.
 */
using UI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class PartMuseumButtonUnlock : MonoBehaviour
{
	public Button m_Button;
	public Text Label_Money;
	public Image Im_Button;
	public Sprite[] Sp_Button;
	public MuseumItemUnit m_Unit;

	public void Init(MuseumItemUnit unit)
	{
		this.m_Unit = unit;
		this.Label_Money.text = string.Empty + this.m_Unit.m_Config.Price;
		this.UpdatePriceState();
	}

	public void UpdatePriceState()
	{
		// Sp_Button needs at least two sprites: index 1 when coins fall short of the price, 0
		// otherwise.
		this.Im_Button.sprite = this.Sp_Button[(GameData.GetCoin() < this.m_Unit.m_Config.Price) ? 1 : 0];
	}

	private void Update()
	{
		if (this.m_Unit.ShowButtonRoot == null)
		{
			return;
		}
		// Projects the anchor to screen space with the main camera, then into RootButtonUnlock's
		// local space with the UI camera, so the button sits over the exhibit.
		this.screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, this.m_Unit.ShowButtonRoot.position);
		this.pos = Vector2.zero;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(UIMuseum.Instance.RootButtonUnlock, this.screenPos, UIManager.Instance.m_Camera, out this.pos);
		base.transform.localPosition = this.pos;
	}

	public void ButtonEvent_Click()
	{
		Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate(1);
		if (GameData.GetCoin() < this.m_Unit.m_Config.Price)
		{
			UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1034"), null, default(Vector3?), 1f);
			return;
		}
		// A negative amount deducts the price before the item is recorded as owned.
		GameData.SetCoin(-this.m_Unit.m_Config.Price, default(Vector3?), true);
		MuseumDataManager.Instance.AddItem(this.m_Unit.m_Config.Key);
		UIMuseum.Instance.AddShowButtonUnlock(0f, this);
		RenveVanHelper.Track("getExhibit", new object[]
		{
			this.m_Unit.m_Config.Key,
			3
		});
	}

	private Vector2 screenPos;

	private Vector2 pos;
}
