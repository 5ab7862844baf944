using System;
using TMPro;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Shows the text of Key in the current language on this object's text, passed through
    /// PostProcessText when one is set; follows each change of language while enabled.
    /// </summary>
    public class TextLocalization : MonoBehaviour
    {
        public string Key;

        public Func<string, string> PostProcessText { get; set; }

        void OnEnable()
        {
            updateLocalization();
            LocalizationManager.Instance.OnChangeLocale.AddListener(updateLocalization);
        }

        void OnDisable()
        {
            LocalizationManager.Instance.OnChangeLocale.RemoveListener(updateLocalization);
        }

        public void updateLocalization()
        {
            string text = LocalizationManager.Instance.GetLocalizedValue(Key);
            GetComponent<TextMeshProUGUI>().text = PostProcessText != null ? PostProcessText(text) : text;
        }
    }
}
