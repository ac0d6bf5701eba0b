/*
 * Per-skin asset data keyed by its asset name, with a context-menu command that applies this skin
 * to every SpineAttachmentChange in the scene.
 */
using System;
using UnityEngine;
using Spine.Unity;
using UI.Localization;

[Serializable]
public class SkinSpineData
{
	public string slotName;
	public Texture2D texture;
}

[CreateAssetMenu(menuName = "Game Config/Skin Config")]
public class SkinConfig : ScriptableObject
{

	[Space]
	public int IndexUI;

	public LocalizatoinConfig Name;
	public int Price;
	public bool IsVideoGet;
	public string Key
	{
		get { return name; }
	}
	public string Icon
	{
		get { return "Texture/SkinIcon/" + name; }
	}
	[ContextMenu("Test Change")]
	void TestChange()
	{
		var spines = FindObjectsOfType<SpineAttachmentChange>();
		if (spines != null)
		{
			foreach (var n in spines)
			{
				n.ChangeSkin(Key, true, true);
			}
		}
	}
}
