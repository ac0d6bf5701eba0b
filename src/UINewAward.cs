/*
 * Shows a newly won item as a normal icon or, for a skin, a natively sized icon under its own
 * parent, then closes itself after 2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewAward : UIWindowBase
{
    public Image Im_IconNormal;
    public Image Im_IconSkin;

    public void Open(Sprite icon,bool isSkin = true)
    {
        Im_IconNormal.gameObject.SetActive(!isSkin);
        Im_IconSkin.transform.parent.gameObject.SetActive(isSkin);
        if (isSkin)
        {
            Im_IconSkin.sprite = icon;
            Im_IconSkin.SetNativeSize();
        }
        else
        {
            Im_IconNormal.sprite = icon;
        }
        Invoke("Close", 2f);
    }

    public override void Close()
    {
        base.Close();
    }
}
