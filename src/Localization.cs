/*
 * Translates game texts through a gettext catalog chosen at run time. SetCurrentLanguage loads one
 * .po text asset from Resources/Localization into a dictionary, and Translate looks texts up in
 * it, falling back to the text itself. Keys join a context and a text, so LoadCatalog and
 * Translate must both build them with Key. Listeners on OnLanguageChange are told after each load
 * so they can fetch their texts again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public static class Localization
{
    public static event System.Action OnLanguageChange;
    
    // gettext's separator between a context and its text
    private const char m_contextSeparator = '\u0004';
    
    /// <summary>
    /// Maps Key(text, context) to a translation; it is empty when the chosen language has no
    /// catalog.
    /// </summary>
    private static Dictionary<string, string> m_catalog = new Dictionary<string, string>();
    
    // English first (it is the texts themselves), then one language per catalog
    public static List<CultureInfo> GetAvailableLanguages(bool includeEnglish)
    {
        List<CultureInfo> languages = new List<CultureInfo>();
        
        if (includeEnglish)
        {
            languages.Add(new CultureInfo("en"));
        }
        
        // Each asset's name under Resources/Localization is taken as a culture name, so a catalog
        // named fr gives French.
        foreach (Object catalog in Resources.LoadAll("Localization"))
        {
            languages.Add(new CultureInfo(catalog.name));
        }
        
        return languages;
    }
    
    public static void SetCurrentLanguage(string cultureName)
    {
        // Cleared first so a language without a catalog keeps no old translations, and every text
        // then falls back to itself.
        m_catalog.Clear();
        
        TextAsset catalog = Resources.Load("Localization/" + cultureName) as TextAsset;
        
        // English has no catalog
        if (catalog != null)
        {
            LoadCatalog(catalog.text);
        }
        
        // Raised on every call, even when the language did not change.
        if (OnLanguageChange != null)
        {
            OnLanguageChange();
        }
    }
    
    public static string Translate(string text, string context)
    {
        string translation;
        
        if (m_catalog.TryGetValue(Key(text, context), out translation))
        {
            return translation;
        }
        
        return text;
    }
    
    private static string Key(string text, string context)
    {
        // An empty context gives the text alone. Otherwise context Menu and text Play give Menu,
        // the separator, then Play.
        return context == string.Empty ? text : context + m_contextSeparator + text;
    }
    
    // A gettext .po file: msgctxt (optional), msgid, msgstr, each a string that may go on
    // over the following lines; lines starting with # are comments
    private static void LoadCatalog(string po)
    {
        string context = string.Empty;
        string id = string.Empty;
        string str = string.Empty;
        string keyword = string.Empty;
        
        // The two extra newlines give the last entry a blank line to end on, so it is stored even
        // if the file has no trailing newline. Trim also drops the carriage return of Windows line
        // ends.
        foreach (string rawLine in (po + "\n\n").Split('\n'))
        {
            string line = rawLine.Trim();
            
            // A bare quoted line continues whichever keyword came last; before any keyword it is
            // ignored.
            if (line.StartsWith("\""))
            {
                string value = Unquote(line);
                
                if (keyword == "msgctxt")
                {
                    context += value;
                }
                else if (keyword == "msgid")
                {
                    id += value;
                }
                else if (keyword == "msgstr")
                {
                    str += value;
                }
            }
            else if (line.StartsWith("msgctxt ") || line.StartsWith("msgid ") || line.StartsWith("msgstr "))
            {
                // The keyword is the word before the first space, and the quoted rest starts a new
                // value. Lines that match no branch, such as # comments, are skipped without
                // ending the entry.
                keyword = line.Substring(0, line.IndexOf(' '));
                
                if (keyword == "msgctxt")
                {
                    context = Unquote(line.Substring(keyword.Length + 1).Trim());
                }
                else if (keyword == "msgid")
                {
                    id = Unquote(line.Substring(keyword.Length + 1).Trim());
                }
                else
                {
                    str = Unquote(line.Substring(keyword.Length + 1).Trim());
                }
            }
            else if (line == string.Empty)
            {
                // An entry ends; the header (empty msgid) and untranslated entries are left out
                if (id != string.Empty && str != string.Empty)
                {
                    // A later entry with the same context and msgid replaces an earlier one.
                    m_catalog[Key(id, context)] = str;
                }
                
                context = string.Empty;
                id = string.Empty;
                str = string.Empty;
                keyword = string.Empty;
            }
        }
    }
    
    private static string Unquote(string quoted)
    {
        // Drops the first and last characters, which are the quotes. It then turns backslash-quote
        // into a quote and backslash-n into a newline; other escapes stay as written.
        return quoted.Substring(1, quoted.Length - 2).Replace("\\\"", "\"").Replace("\\n", "\n");
    }
}
