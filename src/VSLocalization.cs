/*
 * Keeps one shared language choice and its string table, loaded from JSON resources with LitJson.
 * Setting currentLang, as Awake does from the system language, skips languages flagged 0 in
 * GameManager.langConfig, stores the result in xGameVar.GameLanguage and calls LoadFile. LoadFile
 * first refills those flags from the langConfig resource, then parses the file Localization/txt_
 * plus the lowercase language name into _root. The lookup methods all read _root by category, key,
 * path or index, so they need a language set first. GetVal instead scans whatever JSON string it
 * is given.
 */
using System;


using LitJson;
using UnityEngine;



public enum LANGUAGE
{
	EN			= 0,
	FR			= 1,
    ES          = 2,
    IT          = 3,
    DE          = 4,
    RU          = 5,
    PT          = 6,
    CN          = 7,
    KK          = 8
}

public class VSLocalization : MonoBehaviour 
{	
	private static VSLocalization	_instance;
    public static VSLocalization instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Starts at KK, a value Awake never assigns, so Awake's first assignment of EN differs from it
    /// and triggers a load.
    /// </summary>
    private LANGUAGE _currentLang = LANGUAGE.KK;
    public LANGUAGE currentLang
    {
        get
        {
            return _currentLang;
        }
        set
        {
            if (value != _currentLang)
            {
                // Only KK is above 7, so it wraps to EN, which lets callers cycle through the
                // languages by adding one.
                if ((int)value > 7)
                {
                    _currentLang = LANGUAGE.EN;
                }
                else
                {
                    _currentLang = value;
                }
                
                // A language flagged 0 is skipped by recursing with the next one. For example, FR
                // disabled gives ES, and CN disabled gives 8, which wraps to EN. After the inner
                // call returns, this outer call writes and loads again with the same final value.
                if (GameManager.langConfig[(int)_currentLang] == 0)
                {
                    currentLang = _currentLang + 1;
                }

                xGameVar.GameLanguage = (int)_currentLang;
                LoadFile();
            }
        }
    }
	
	private JsonData		_root;

    public string comingSoon
    {
        get
        {
            // CN, KK and any other value fall to the two-line English text.
            switch (currentLang)
            {
                case LANGUAGE.EN:
                    return "Coming\nSoon";
                case LANGUAGE.FR:
                    return "Prochainement";
                case LANGUAGE.ES:
                    return "Próximamente";
                case LANGUAGE.IT:
                    return "Prossimamente";
                case LANGUAGE.DE:
                    return "Demnächst";
                case LANGUAGE.RU:
                    return "Скоро";
                case LANGUAGE.PT:
                    return "em breve";
                case LANGUAGE.CN:
                    return "Coming\nSoon";
                default:
                    return "Coming\nSoon";
            }
        }
    }
    
    void Awake()
	{
		if(_instance != null)
		{
			Destroy(this);
			return;
		}
		_instance = this;

        // Only the system languages tested below override this default; any other, Russian
        // included, keeps EN. Each change here runs the setter and reloads the strings.
        currentLang = LANGUAGE.EN;

        if (Application.systemLanguage == SystemLanguage.French)
        {
            currentLang = LANGUAGE.FR;
        }

        if (Application.systemLanguage == SystemLanguage.English)
        {
            currentLang = LANGUAGE.EN;
        }

        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            currentLang = LANGUAGE.ES;
        }

        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            currentLang = LANGUAGE.IT;
        }

        if (Application.systemLanguage == SystemLanguage.German)
        {
            currentLang = LANGUAGE.DE;
        }

        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            currentLang = LANGUAGE.CN;
        }

        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            currentLang = LANGUAGE.PT;
        }
	}

    private void LoadConfigLang()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("langConfig", typeof(TextAsset));
        string contents = textAsset.ToString();
        Resources.UnloadAsset(textAsset);
        
        if (contents != null)
        {
            JsonData jsonObject = JsonMapper.ToObject(contents);
            
            // A flag becomes 1 only when its value is the string "1"; any other string gives 0.
            // The KK slot is never written here.
            if ((string)jsonObject["Languages"]["UseEnglish"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.EN] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.EN] = 0;
            }
            if ((string)jsonObject["Languages"]["UseFrench"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.FR] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.FR] = 0;
            }
            if ((string)jsonObject["Languages"]["UseSpanish"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.ES] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.ES] = 0;
            }
            if ((string)jsonObject["Languages"]["UseItalian"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.IT] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.IT] = 0;
            }
            if ((string)jsonObject["Languages"]["UseGerman"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.DE] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.DE] = 0;
            }
            if ((string)jsonObject["Languages"]["UserRussian"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.RU] = 1;
            } 
            else
            {
                GameManager.langConfig[(int)LANGUAGE.RU] = 0;
            }
            if ((string)jsonObject["Languages"]["UserPortuguese"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.PT] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.PT] = 0;
            }
            if ((string)jsonObject["Languages"]["UserChinese"] == "1")
            {
                GameManager.langConfig[(int)LANGUAGE.CN] = 1;
            }
            else
            {
                GameManager.langConfig[(int)LANGUAGE.CN] = 0;
            }
        }
        Debug.Log("configLang");
    }

    public string GetVal(string jsonString, string property)
    {
        JsonReader reader = new JsonReader(jsonString);
        // Walks every token at any depth and takes the first property with this name whose next
        // token is a number or a string, returned as text. A match holding an object, array or
        // bool is passed over and the scan goes on. Null means there was no such match.
        while (reader.Read())
        {
            if (reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == property)
            {
                reader.Read();
                if (reader.Token.ToString() == "Double" || reader.Token.ToString() == "Int" ||
                        reader.Token.ToString() == "String")
                {
                    return reader.Value.ToString();
                }
            }
        }
        return null;
    }

    private void LoadFile()
	{
        // Refreshes the enable flags in GameManager.langConfig before the strings file is read.
        LoadConfigLang();


        // For example, FR loads "Localization/txt_fr".
        string aFileName = "txt_" + Convert.ToString(_currentLang).ToLower();
        TextAsset textAsset = (TextAsset)Resources.Load("Localization/" + aFileName, typeof(TextAsset));
        // Replaces the previous language's data entirely; every lookup method below reads from
        // _root.
        _root = JsonMapper.ToObject(textAsset.ToString());
        Resources.UnloadAsset(textAsset);
	}

    public string TXTL(string category, string key)
    {
        // The cast expects the value at category and key to be a JSON string.
        return (string)_root[category][key];
    }

    public string TXTL2(params string[] keys)
    {
        JsonData result = _root;
        // Follows the keys as a path from the root, so TXTL2("a", "b") reads the same value as
        // TXTL("a", "b").
        for (int i = 0; i < keys.Length; i++)
        {
            result = result[keys[i]];
        }
        return (string)result;
    }

    public string ATXTL(string category, int index)
    {
        return (string)_root[category][index];
    }

    public JsonData ATXTL2(params string[] keys)
    {
        JsonData result = _root;
        for (int i = 0; i < keys.Length; i++)
        {
            result = result[keys[i]];
        }
        // Serialising and reparsing hands back a separate copy, so changes to it leave _root
        // untouched.
        return JsonMapper.ToObject(result.ToJson());
    }

    public int ATXTLCNT(string category)
    {
        // Counts the entries under the category, which gives the valid index range for ATXTL, from
        // 0 to the count minus one.
        return _root[category].Count;
    }
}
