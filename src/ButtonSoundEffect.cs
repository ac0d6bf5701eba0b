/*
 * Plays a click sound when the Button on the same GameObject is pressed, but only while sound is
 * switched on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSoundEffect : MonoBehaviour
{
    public ButtonType type = ButtonType.Nomal;

    private void Start()
    {
        // Needs a Button component on this GameObject. Voice.GetVoice() is checked on each click,
        // so a change to the sound setting applies at once.
        gameObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            if (Voice.GetVoice())
            {
                switch (type)
                {
                    case ButtonType.Nomal:
                        Common.PlaySoundEffect("Common:button");
                        break;
                }
            }
        });
    }

    public enum ButtonType
    {
        Nomal
    }
}
