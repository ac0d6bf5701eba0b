/*
 * Shares the image at imagePath through WJUtils.SharePhoto with text followed by a newline and a
 * fixed store address; a null text joins as empty.
 */
using System;
using System.Collections.Generic;

using StringDictionary = System.Collections.Generic.Dictionary<string, string[]>;

using UnityEngine;
using Object = UnityEngine.Object;

public class NCUtils : MonoBehaviour
{
	public static void ShareMore(string text = null, string url = null, string imagePath = null)
	{
        WJUtils.SharePhoto(imagePath, text + "\n" + "market://details?id=com.example.game", string.Empty);
	}
}
