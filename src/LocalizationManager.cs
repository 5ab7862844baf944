using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Localization
{
    /// <summary>
    /// Texts of the current language from the Localization resource, and the fonts the languages are
    /// drawn with; made on first use. Setting CurrentLocalization loads that language and raises
    /// OnChangeLocale.
    /// </summary>
    public class LocalizationManager : MonoBehaviour
    {
        private static LocalizationManager _instance;

        public static LocalizationManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
                return _instance;
            }
        }

        public UnityEvent OnChangeLocale = new UnityEvent();
        public TMP_FontAsset DefaultFontAsset;
        public TMP_FontAsset ChineseFontAsset;
        public Material ChineseFontMaterial;

        private readonly string LOCALIZATION_RESOURCE_NAME = "Localization";
        private SystemLanguage _currentLocalization = SystemLanguage.English;
        private Dictionary<string, string> _texts;

        public SystemLanguage CurrentLocalization
        {
            get { return _currentLocalization; }
            set
            {
                _currentLocalization = value;
                loadTexts();
                OnChangeLocale.Invoke();
            }
        }

        void Awake()
        {
            DefaultFontAsset = Resources.Load<TMP_FontAsset>("Fonts/Default");
            ChineseFontAsset = Resources.Load<TMP_FontAsset>("Fonts/ChineseSimplified");
            ChineseFontMaterial = Resources.Load<Material>("Fonts/ChineseSimplified");
            loadTexts();
        }

        private void loadTexts()
        {
            var data = JsonUtility.FromJson<LocalizationData>(Resources.Load<TextAsset>(LOCALIZATION_RESOURCE_NAME).text);
            int language = Array.IndexOf(data.Languages, _currentLocalization.ToString());

            _texts = new Dictionary<string, string>();
            foreach (var item in data.Items)
                _texts[item.Key] = item.Values[language];
        }

        /// <summary>
        /// A key with no text is shown as it is.
        /// </summary>
        public string GetLocalizedValue(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : key;
        }
    }

    /// <summary>
    /// The Localization resource: the languages, and each key's texts in their order.
    /// </summary>
    [Serializable]
    public class LocalizationData
    {
        public string[] Languages;
        public LocalizationItem[] Items;
    }

    [Serializable]
    public class LocalizationItem
    {
        public string Key;
        public string[] Values;
    }
}
