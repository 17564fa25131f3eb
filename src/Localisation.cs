using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Texts by key in the system's language: Russian on Russian, Belarusian and Ukrainian systems,
/// English elsewhere. The resource "Localisation" (language -> key -> text) is read once.
/// </summary>
public static class Localisation
{
    private static Dictionary<Languages, Dictionary<string, string>> _texts;

    private static Languages Language
    {
        get
        {
            SystemLanguage system = Application.systemLanguage;
            bool russian = system == SystemLanguage.Russian || system == SystemLanguage.Belarusian || system == SystemLanguage.Ukrainian;
            return russian ? Languages.Russian : Languages.English;
        }
    }

    /// <summary>
    /// An unknown key comes back as it is.
    /// </summary>
    public static string GetString(string key)
    {
        if (_texts == null)
        {
            TextAsset asset = (TextAsset)Resources.Load("Localisation");
            _texts = JsonConvert.DeserializeObject<Dictionary<Languages, Dictionary<string, string>>>(asset.text);
        }

        string text;
        return _texts[Language].TryGetValue(key, out text) ? text : key;
    }
}
