using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

namespace UI.Localization
{
	/// <summary>
	/// Asset holding one string per language. Each field is tagged with the language it serves.
	/// </summary>
	[CreateAssetMenu(menuName = "Game Config/Localization Config")]
	public class LocalizatoinConfig : LocalizationObject<string>
	{
        [LocalizationField(SystemLanguage.English)]
        [Multiline(10)]
        public string English;

        [LocalizationField(SystemLanguage.Chinese)]
        [Multiline(10)]
        public string Chinese;

        /// <summary>
        /// English is the language used as the default.
        /// </summary>
        public override SystemLanguage DefaultLanguage
        {
            get { return SystemLanguage.English; }
        }

        /// <summary>
        /// Built once per type by reflection and shared by every asset, not rebuilt per instance.
        /// </summary>
        private static readonly Dictionary<SystemLanguage, FieldInfo> FieldMap = CreateTranslationFieldMap<LocalizatoinConfig>();

		protected override Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap
		{
			get { return FieldMap; }
		}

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
