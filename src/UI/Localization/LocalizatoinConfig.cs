using System.Collections.Generic;
using UnityEngine;
using UI.Localization;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace UI.Localization
{
    /// <summary> 本地化字串 ScriptableObject </summary>
    public class LocalizatoinConfig : LocalizationObject<string>
    {
        public override SystemLanguage DefaultLanguage { get { return SystemLanguage.English; } }
        protected override Dictionary<SystemLanguage, System.Reflection.FieldInfo> TranslationFieldMap
        {
            get { return CreateTranslationFieldMap<LocalizatoinConfig>(); }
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
    }
}
