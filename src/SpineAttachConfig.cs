/*
 * Maps each attachable Spine item to a slot and a texture path. It swaps that slot's texture on a
 * SpineAttachmentChange between the item's own texture and a shared default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
[Serializable]
public class SpineAttach
{
	public ESpineAttach AttachType;
	public ESpineItem AttachItem;
	public string slotName;
	public string TextureName
	{
		// The path comes from the enum member's name, so renaming an ESpineItem member changes
		// which texture loads.
		get { return "Texture/SpineAttach/" + AttachItem.ToString(); }
	}
}

[CreateAssetMenu(menuName = "Game Config/Spine Attach Setting")]
public class SpineAttachSetting : ScriptableObject
{
	private static SpineAttachSetting _Instance;
	public static SpineAttachSetting Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = Resources.Load<SpineAttachSetting>("Spine Attach Setting");
			}
			return _Instance;
		}
	}
	[SerializeField]
	private string _DefaultTexture;
	public string DefaultTexture
	{
		get { return "Texture/SpineAttach/" + _DefaultTexture; }
	}
	public SpineAttach[] PlayerAttach;
	private Dictionary<ESpineItem, SpineAttach> Dic_Attach;
	void Init()
	{
		Dic_Attach = new Dictionary<ESpineItem, SpineAttach>();
		foreach (var n in this.PlayerAttach)
		{
			// Assigning by indexer lets a later entry for the same item replace an earlier one
			// instead of throwing.
			Dic_Attach[n.AttachItem] = n;
		}
	}
	public void SetPlayerAttach(ESpineItem item, SpineAttachmentChange spine,bool isOn)
	{
		// The lookup is built on first use by either public method.
		if (Dic_Attach==null)
		{
			Init();
		}
		if (!Dic_Attach.ContainsKey(item))
		{
			return;
		}
		spine.ChangeTexture(Dic_Attach[item].slotName, Resources.Load<Texture2D>(isOn? Dic_Attach[item].TextureName: DefaultTexture));
	}
	public ESpineAttach GetItemAttachType(ESpineItem item)
	{
		if (Dic_Attach == null)
		{
			Init();
		}
		if (!Dic_Attach.ContainsKey(item))
		{
			return ESpineAttach.None;
		}
		return Dic_Attach[item].AttachType;
	}
}
