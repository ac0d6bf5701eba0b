using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using UI.Localization;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace UI.Localization
{
    /// <summary> 本地化字串 ScriptableObject </summary>
    [CreateAssetMenu(menuName = "Game Config/Localization Config")]
    public class LocalizatoinConfig : LocalizationObject<string>
    {
        /// <summary>
        /// English is the language used as the default.
        /// </summary>
        public override SystemLanguage DefaultLanguage { get { return SystemLanguage.English; } }

        /// <summary>
        /// Built once per type by reflection and shared by every asset, not rebuilt per instance.
        /// </summary>
        private static readonly Dictionary<SystemLanguage, FieldInfo> FieldMap = CreateTranslationFieldMap<LocalizatoinConfig>();

        protected override Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap
        {
            get { return FieldMap; }
        }

        [TextArea(3, 10)]
        [LocalizationField(SystemLanguage.Chinese)]
        public string Chinese;
        [TextArea(3, 10)]
        [LocalizationField(SystemLanguage.English)]
        public string English;

        [Header("Edit"), SerializeField]
        private bool hasChanged; // 修改过留一个有改动的标记，不然显示时不好识别

        public override string ToString()
        {
#if UNITY_EDITOR
            if (!UnityEditor.EditorApplication.isPlaying)
            {
                return base.name + "：" + Chinese + (hasChanged ? " * " : "");
            }
#endif
            return "";
        }
#if UNITY_EDITOR
        public void OnEdit()
        {
            hasChanged = true;
            UnityEditor.EditorUtility.SetDirty(this);
        }

        public void OnSaveEdit()
        {
            hasChanged = false;
        }
#endif

        #region Validate

        /// <summary>
        /// Conditional: calls are stripped where UNITY_EDITOR is undefined, so callers compile but
        /// do nothing there.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public void AddValidateAction(System.Action action)
        {
        }

        [Conditional("UNITY_EDITOR")]
        public void RemoveValidateAction(System.Action action)
        {
        }

        #endregion

        void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Editor menu that registers this asset with the setting.
        /// </summary>
        [ContextMenu("Add To Setting")]
        void AddToSetting()
        {
            LocalizationSetting.Instance.AddConfig(this);
        }
    }
}
