/*
 * Skin selection window. Start lays out one item per skin in rows of three, ordered by IndexUI,
 * marks the skin that is already selected without playing the animation, and picks a tiled
 * background from the chapter of the last played level. SetSkinSelect unmarks the previous item,
 * marks the new one, stores it as the skin in use and can trigger the preview animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class UISkin : UIWindowBase
{
    public GameObject Obj_Floor;
    public PartSkinItem Obj_Item;

    [Space]
    public SpineAttachmentChange m_Spine;
    public ScrollRect m_Scroll;
    public Image Im_BG;
    //玩家金币
    public PlayerInfoItem m_PlayerInfo;
    //当前使用
    private PartSkinItem m_CurrentItem;

    //单例
    public static UISkin Instance { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void Start()
    {
        // Draws the Spine preview one step above the window's depth.
        m_Spine.GetComponent<MeshRenderer>().sortingOrder = Depth + 1;

        // The sort runs on a copy, so the order of SkinSetting's array is left as is.
        List<SkinConfig> items = new List<SkinConfig>(SkinSetting.Instance.Skins);
        items.Sort((x, y) =>
        {
            return x.IndexUI.CompareTo(y.IndexUI);
        });
        GameObject floor = null;
        for (int i = 0; i < items.Count; i++)
        {
            // A new row starts at i = 0, 3, 6 and so on, so seven skins give rows of 3, 3 and 1.
            // The floor is not null at the first Instantiate because i = 0 creates it.
            if (i % 3 == 0)
            {
                floor = Instantiate(Obj_Floor, m_Scroll.content);
            }
            PartSkinItem item = Instantiate(Obj_Item, floor.transform);
            item.Init(items[i]);
            if (item.IsSelect)//已经选中的皮肤，刷新下显示
            {
                SetSkinSelect(item, false);
            }
        }

        m_PlayerInfo = UIManager.CreatPlayerInfoItem(transform);

        //根据关卡显示背景
        LevelConfig config = LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay());
        LevelChapterConfig chapter = LevelSetting.Instance.GetLevelChapter(config);
        Im_BG.sprite = Resources.Load<Sprite>($"Texture/SkinBackground/{chapter.SkinBackground}");
        Im_BG.type = Image.Type.Tiled;
    }

    private void Update()
    {
    }

    public override void Close()
    {
        base.Close();
    }

    public void SetSkinSelect(PartSkinItem item, bool animation = true)
    {
        if(m_CurrentItem != null)
        {
            m_CurrentItem.IsSelect = false;
        }
        m_CurrentItem = item;
        m_CurrentItem.IsSelect = true;
        SkinManager.Instance.SetUseSkin(item.m_Config.Key);
        if (animation)
        {
            m_Spine.GetComponent<Animator>().SetTrigger("action");
        }
    }

    public void ButtonEvent_Close()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
        Close();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
    }
}
