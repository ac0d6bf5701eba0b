/*
 * Generic base for assets that hold one value per language in plain fields. A subclass tags each
 * translation field with LocalizationFieldAttribute, builds a language-to-field map once with
 * CreateTranslationFieldMap, and exposes that map through TranslationFieldMap. Reads and writes
 * then go through reflection on the map. The parameterless GetTranslation reduces the player's
 * language setting to Chinese or English, and the implicit conversion lets an asset be used
 * wherever a TValue is expected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UI.Localization
{
    /// <summary> LocalizationObject Element Attribute </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizationFieldAttribute : Attribute
    {
        public SystemLanguage SystemLanguage;
        public LocalizationFieldAttribute(SystemLanguage systemLanguage)
        {
            this.SystemLanguage = systemLanguage;
        }
    }

    /// <summary> LocalizationObject Config </summary>
    public abstract class LocalizationObject<TValue> : ScriptableObject
    {
        public abstract SystemLanguage DefaultLanguage { get; }
        protected abstract Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap { get; }
        protected static Dictionary<SystemLanguage, FieldInfo> CreateTranslationFieldMap<TLocalizedObject>()
        {
            // Only public instance fields of exactly type TValue that carry the attribute qualify.
            // Two fields tagged with the same language make ToDictionary throw.
            return typeof(TLocalizedObject).GetFields()
                        .Where(fi => !fi.IsStatic && fi.FieldType == typeof(TValue))
                        .Select(fi => new
                        {
                            fieldInfo = fi,
                            attribute = Attribute.GetCustomAttribute(fi, typeof(LocalizationFieldAttribute)) as LocalizationFieldAttribute
                        })
                        .Where(o => o.attribute != null)
                        .ToDictionary(o => o.attribute.SystemLanguage, o => o.fieldInfo);
        }
        public TValue GetTranslation()
        {
            SystemLanguage nowLang = TORVILOR.SettingReader.ScriptableObject.Language;
            if (nowLang == SystemLanguage.ChineseTraditional || nowLang == SystemLanguage.ChineseSimplified ||
                nowLang == SystemLanguage.Chinese)
                return GetTranslation(SystemLanguage.Chinese);
            return GetTranslation(SystemLanguage.English);
        }

        public TValue GetTranslation(SystemLanguage language)
        {
            FieldInfo fi;
            // An unmapped language falls back to the default language's field. If that is also
            // unmapped, the indexer throws KeyNotFoundException.
            if (!TranslationFieldMap.TryGetValue(language, out fi))
            {
                fi = TranslationFieldMap[DefaultLanguage];
            }
            return (TValue)fi.GetValue(this);
        }

        public void SetTranslation(SystemLanguage language, TValue value)
        {
            FieldInfo fi;
            // Writes to an unmapped language are ignored, with no fallback to the default
            // language.
            if (TranslationFieldMap.TryGetValue(language, out fi))
            {
                fi.SetValue(this, value);
            }
        }

        public static implicit operator TValue(LocalizationObject<TValue> localizedObject)
        {
            return localizedObject.GetTranslation();
        }
    }
}
