using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using System.Linq;

/// <summary>
/// Swaps textures on individual slots and switches skins while keeping swapped parts; tracks the
/// material created for each slot so it can be destroyed when the slot is reset.
/// </summary>
public class SpineAttachmentChange : MonoBehaviour
{
	private Dictionary<string, Material> m_slotDict = new Dictionary<string, Material>();
	/// <summary>
	/// Maps each swapped attachment key to its slot name; ChangeSkin copies only these keys into
	/// the new skin.
	/// </summary>
	private Dictionary<Skin.AttachmentKeyTuple, string> m_AttachmentDict = new Dictionary<Skin.AttachmentKeyTuple, string>();
	/// <summary>
	/// The attachment each swap replaced, so that resetting the slot puts it back.
	/// </summary>
	private Dictionary<Skin.AttachmentKeyTuple, Attachment> m_SourceAttachmentDict = new Dictionary<Skin.AttachmentKeyTuple, Attachment>();
	private SkeletonRenderer skeleton;
	private MeshRenderer render;
	private Skin customSkin;
	private Material sourceMaterial;
	private Texture2D TextureNone;


	#region LifeCycle
	private void Awake()
	{
		skeleton = GetComponent<SkeletonRenderer>();
	}

	private void Start()
	{
		Preload();
	}

	#endregion

	private void Preload()
    {
        TextureNone =Resources.Load<Texture2D>(SpineAttachSetting.Instance.DefaultTexture);
    }


	/// <summary>
	/// Both lists are read by the same index, so spriteList must be at least as long as
	/// slotNameList; a null sprite resets that slot.
	/// </summary>
	public void ChangeTexture(List<string> slotNameList,List<Sprite> spriteList)
    {
		for (int i = 0; i < slotNameList.Count; i++)
        {
			if (spriteList[i] != null)
            {
				ChangeTexture(slotNameList[i], spriteList[i].texture);
			}
		    else
            {
				ChangeTexture(slotNameList[i], null);
			}
		}
	}
	/// <summary>
	/// 切换皮肤方法
	/// </summary>
	/// <param name="skinName">皮肤名</param>
	/// <param name="keepChanged">是否保留换过的皮肤衣服</param>
	public void ChangeSkin(string skinName, bool keepChanged = true, bool cloneMeshesAsLinked = true)
	{
		Skin oldSkin = skeleton.Skeleton.Skin;
		Skin newSkin = skeleton.Skeleton.Data.FindSkin(skinName);
		// Swapped attachments are cloned into a copy of the new skin before SetSkin, so the
		// customised parts survive the switch and the skeleton data's own skin stays as it is.
		// With no skin set yet there is nothing to keep.
		if (keepChanged && oldSkin != null)
		{
			newSkin = newSkin.GetClone();
			var oAttachments = oldSkin.Attachments;
			var nAttachments = newSkin.Attachments;
			foreach (var item in oAttachments)
            {
				if (m_AttachmentDict.ContainsKey(item.Key))
				{
					nAttachments[item.Key] = item.Value.GetClone(cloneMeshesAsLinked);
				}
            }
        }
		
		skeleton.Skeleton.SetSkin(newSkin);
		
		// Without resetting to setup pose, slots keep showing attachments from the old skin.
		skeleton.Skeleton.SetSlotsToSetupPose();
	}

	public void ChangeTexture(string slotName, Texture2D texture)
	{
		#region Preprocess
		// The material of the first atlas page is cached once and used as the template for every
		// generated material.
		if (sourceMaterial == null && skeleton != null)
		{
			sourceMaterial = skeleton.SkeletonDataAsset.atlasAssets[0].materials.First();			
		}
		Skin skin = skeleton.Skeleton.Skin;
		//Unshare the skeleton skin so we don't affect other skeletons using the same asset.
		if (customSkin == null || customSkin != skin)
			customSkin = skeleton.skeleton.UnshareSkin(true, true, null);

		Slot slot = skeleton.skeleton.FindSlot(slotName);
		if (slot == null) return;

		// A null texture on a slot with a recorded swap destroys that material, puts back the
		// attachments its swaps replaced and restores the setup attachment; on a slot without one
		// it falls through and applies TextureNone instead.
		if(texture == null)
        {
			texture = this.TextureNone;
			Material oldMat = null;
			if (m_slotDict.ContainsKey(slot.Data.Name))
			{
				m_slotDict.TryGetValue(slot.Data.Name, out oldMat);
				Destroy(oldMat);
				m_slotDict.Remove(slot.Data.Name);
				foreach (var swapped in m_AttachmentDict.Where(x => x.Value == slot.Data.Name).ToList())
				{
					m_AttachmentDict.Remove(swapped.Key);
					customSkin.Attachments[swapped.Key] = m_SourceAttachmentDict[swapped.Key];
					m_SourceAttachmentDict.Remove(swapped.Key);
				}
				slot.SetAttachmentToSetupPose();
				
				return;
			}
        }


		List<string> names = new List<string>();
		customSkin.FindNamesForSlot(slot.Data.Index, names);
		if (names.Count == 0 || names[0] == null)
		{
			Debug.LogWarning("Not attachment found for slot: " + slotName);
			return;
		}
		string key = names[0];
		// An attachment name containing "huanzhuang" takes priority over the first name found for
		// the slot.
		foreach (var item in names)
		{
			if (item.Contains("huanzhuang"))
			{
				key = item;
				break;
			}
		}
		Attachment attachment = customSkin.GetAttachment(slot.Data.Index, key);
		AtlasRegion newRegion = CreateRegion(texture, sourceMaterial);
		#endregion
		// The region is only used when the current attachment is wider than 16 pixels; 0.01
		// matches the scale in CreateRegion.
		Attachment newAtt = attachment.GetRemappedClone(newRegion, true, attachment.GetRegion().width > 16, 0.01f);
		if(string.IsNullOrEmpty(key))
        {
			key = slotName + "_a_1";
        }
		customSkin.SetAttachment(slot.Data.index, key, newAtt);

		skeleton.skeleton.SetSlotsToSetupPose();
		// The material is recorded so a later reset can destroy it; the one of an earlier swap on
		// the slot is no longer drawn and goes now.
		Material lastMat;
		if (m_slotDict.TryGetValue(slot.Data.Name, out lastMat))
		{
			Destroy(lastMat);
		}
		m_slotDict[slot.Data.Name] = newAtt.GetMaterial();
		Skin.AttachmentKeyTuple swapKey = new Skin.AttachmentKeyTuple(slot.Data.Index, key);
		m_AttachmentDict[swapKey] = slot.Data.Name;
		// Only the first swap of a key keeps what it replaced: later ones replace a swapped part.
		if (!m_SourceAttachmentDict.ContainsKey(swapKey))
		{
			m_SourceAttachmentDict[swapKey] = attachment;
		}
	}

	/// <summary>
	/// Builds a region covering the whole texture with v=1 and v2=0, so the V axis is flipped; it
	/// gets its own material copied from sourceMaterial.
	/// </summary>
	private AtlasRegion CreateRegion(Texture2D texture, Material sourceMaterial,float scale = 0.01f)
	{
		AtlasRegion region = new AtlasRegion();
		region.width = texture.width;
		region.height = texture.height;
		region.index = -1;
		region.originalWidth = texture.width;
		region.originalHeight = texture.height;
		region.rotate = false;
		region.u = 0;
		region.v = 1;
		region.u2 = 1;
		region.v2 = 0;
		region.x = 0;
		region.y = 0;
		Material mat;
		if (sourceMaterial != null)
		{
			mat = new Material(sourceMaterial.shader);
			mat.CopyPropertiesFromMaterial(sourceMaterial);
			mat.shaderKeywords = sourceMaterial.shaderKeywords;
		}
		else
		{
			mat = new Material(Shader.Find("Spine/Sprite/Unlit"));
		}

		mat.name = texture.name + mat.shader.name;
		mat.mainTexture = texture;
		AtlasPage page = mat.ToSpineAtlasPage();
		region.page = page;

		return region;
	}

	private static float InverseLerp(float a, float b, float value)
	{
		return ((value - a) / (b - a));
	}
}
