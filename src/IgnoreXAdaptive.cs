/*
 * Runs once at start. On devices where WJUtils reports notch support, it sets this rect's right
 * offset to 0 and its top offset to 107.
 */
using UnityEngine;

public class IgnoreXAdaptive : MonoBehaviour {

    void Start()
    {
        if(!WJUtils.IsAndroidNotchSupport())
        {
            return;
        }

        RectTransform selfRect = gameObject.GetComponent<RectTransform>();
        if (UIManager.Instance == null || selfRect == null)
        {
            return;
        }

        //底栏固定区域高度107. 超出固定高度的 表示宽度不够出现了缩放
        selfRect.offsetMax = new Vector2(0, 107);
    }
}
