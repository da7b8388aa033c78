/*
 * Determines the game's language as a Type value and turns it into a two-letter code. SysLang maps
 * Unity's system language, and asks the native AngelicaMobile library when Unity reports Chinese
 * or an unmapped language. If that also fails, it falls back to DefaultLang, which reads and
 * caches the value attribute of config/language.xml. CachedLangShortString prefers a name stored
 * under the PlayerPrefs key Language; both Shorten overloads end in the same code switch.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

public static class ECLanguage
{
    /// <summary>
    /// Members take values in declaration order, so Unknown is 0 and German is 10. exp_GetSysLang
    /// returns this type from native code, so that side's numbering has to match this order.
    /// </summary>
    public enum Type
    {
        Unknown,
        Chinese,            //简体中文
        ChineseTraditional, //繁体中文
        English,            //英文
        French,             //法语
        Japanese,           //日文
        Korean,             //韩语
        Spanish,            //西班牙
        Russian,            //俄语
        Italian,            //意大利文
        German
    }

    const string IMPORT_NAME = "AngelicaMobile";
    [DllImport(IMPORT_NAME)]
    static extern Type exp_GetSysLang();

    static bool defaultLangInited;
    static Type defaultLang;

    public static Type DefaultLang()
    {
        // The file is read only on the first call; later calls return the cached value.
        if (!defaultLangInited)
        {
            var xmlDoc = SecurityXml.FromString(StreamingAssetHelper.ReadFileText(System.IO.Path.Combine("config", "language.xml")));
            string attributeValueStr = xmlDoc.Attributes["value"].ToString();
            try
            {
                // The attribute must be a member name, e.g. English gives Type.English, or a
                // number such as 3. Any other text throws and leaves Chinese.
                defaultLang = (Type)Enum.Parse(typeof(Type), attributeValueStr);
            }
            catch (Exception)
            {
                defaultLang = Type.Chinese;
            }
            defaultLangInited = true;
        }

        return defaultLang;
    }

    //系统语言
    public static Type SysLang()
    {
        Type langType = Type.Unknown;
        bool isAndroid = false;
        switch (UnityEngine.Application.systemLanguage)
        {
            case UnityEngine.SystemLanguage.English:
                langType = Type.English;
                break;
            case UnityEngine.SystemLanguage.French:
                langType = Type.French;
                break;
            case UnityEngine.SystemLanguage.German:
                langType = Type.German;
                break;
            case UnityEngine.SystemLanguage.Japanese:
                langType = Type.Japanese;
                break;
            case UnityEngine.SystemLanguage.Korean:
                langType = Type.Korean;
                break;
            case UnityEngine.SystemLanguage.Spanish:
                langType = Type.Spanish;
                break;
            case UnityEngine.SystemLanguage.Russian:
                langType = Type.Russian;
                break;
            case UnityEngine.SystemLanguage.Italian:
                langType = Type.Italian;
                break;
            case UnityEngine.SystemLanguage.Chinese:
                // Chinese is not mapped here; setting isAndroid sends it to the native query
                // below, which picks the Type value.
                isAndroid = true;
                break;
            default:
                break;
        }

        // Example: Unity reporting Dutch leaves Unknown, so the native library is asked; if it
        // also answers Unknown, the config default is used.
        if(langType == Type.Unknown || isAndroid)
        {
            langType = exp_GetSysLang();
        }

        if(langType == Type.Unknown)
        {
            langType = DefaultLang();
        }

        return langType;
    }

    public static string SysLangString()
    {
        return SysLang().ToString();
    }

    public static string SysLangShortString()
    {
        return Shorten(SysLang());
    }

    public static string CachedLangShortString()
    {
        // SysLang runs even when the key exists, because the default argument is evaluated first.
        string langString = UnityEngine.PlayerPrefs.GetString("Language", SysLang().ToString());
        return Shorten(langString);
    }

    public static string Shorten(string langTypeString)
    {
        UnityEngine.Debug.Log(string.Format("Shorten for lang: {0}", langTypeString));
        Type langType = Type.Unknown;
        try
        {
            // A stored name that is not a Type member falls back to the current system language.
            langType = (Type)Enum.Parse(typeof(Type), langTypeString);
        }
        catch
        {
            langType = SysLang();
        }
        return Shorten(langType);
    }

    public static string Shorten(Type langType)
    {
		// Unknown, or any value without a case below, returns the empty string.
		string shortLang = string.Empty;
        switch(langType)
        {
            case Type.English:
                shortLang = "EN";
                break;
            case Type.French:
                shortLang = "FR";
                break;
            case Type.Japanese:
                shortLang = "JP";
                break;
            case Type.Chinese:
                shortLang = "CN";
                break;
            case Type.ChineseTraditional:
                shortLang = "TW";
                break;
            case Type.Korean:
                shortLang = "KR";
                break;
            case Type.Spanish:
                shortLang = "ES";
                break;
            case Type.Russian:
                shortLang = "RU";
                break;
            case Type.Italian:
                shortLang = "IT";
                break;
            case Type.German:
                shortLang = "DE";
                break;
        }
		return shortLang;
    }
}
