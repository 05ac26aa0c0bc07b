// Stand-in for the game's localization: the words and the language the host gives it, the
// component that localizes a label, and the tooltip. Nothing is translated beyond the words given.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Localization
{
    public static Localization instance;

    private readonly Dictionary<string, string> _words = new Dictionary<string, string>();
    private string _language = "English";

    public void AddWord(string token, string text)
    {
        _words[token] = text;
    }

    public void SetLanguage(string language)
    {
        _language = language;
    }

    public string GetSelectedLanguage()
    {
        return _language;
    }

    /// <summary>Puts each known $token's word in its place; unknown tokens stay.</summary>
    public string Localize(string text)
    {
        return Regex.Replace(text, @"\$\w+", match => _words.TryGetValue(match.Value, out string word) ? word : match.Value);
    }
}

public class Localize : MonoBehaviour
{
}

public class UITooltip : MonoBehaviour
{
    public string m_topic;
    public string m_text;
}
