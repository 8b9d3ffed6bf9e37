using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using UnityEngine.UI;

public class LanguageActivity : MonoBehaviour {

    // Languages
	public enum Language{english, french, german, spanish, portuguese, italian, dutch, russian, polish};
    static Hashtable currentLanguageStrings;

    public Sprite[] languageSprites;
    public Image languageImage;

    static XmlDocument xml;

    public static Language language;
	
	public static LanguageActivity Instance;

	// Use this for initialization
	void Start () {
        Instance = this;
	}

	/// <summary> Get the current language of the program </summary>
	public static Language getLanguage()
	{
		return language;
	}

    /// <summary> Sets the language of the program given a number </summary>
    /// <param name="i">0 -> english, 1 -> french, 2 -> german, 3 -> spanish, 4 -> portuguese</param>
    public static void setLanguage(int i)
    {
        language = (Language)i;
        loadLanguage(language);
    }

    /// <summary> Load the xml and load the appropriate language </summary>
    public static void startUp()
    {
        TextAsset xmlFile = (TextAsset)Resources.Load("lang", typeof(TextAsset));
        xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(xmlFile.text);

        loadLanguage(language);
        UIActivity.Instance.setCurrentLanguage((int)language);

        translateAllTexts();

        Instance.setLanguageImage();
    }

    /// <summary> Load the right language from xml into memory </summary>
    /// <param name="language">Ordened values</param>
    private static void loadLanguage(Language language)
    {
        currentLanguageStrings = new Hashtable();

        var languageElement = xml.DocumentElement[language.ToString()];

        if (languageElement != null)
        {
            var translations = languageElement.GetEnumerator();

            while (translations.MoveNext())
            {
                var translation = (XmlElement)translations.Current;
                currentLanguageStrings.Add(translation.GetAttribute("name"), translation.InnerText);
            }
        }
        else
        {
            Debug.LogError("The specified language does not exist: " + language);
        }
    }

    /// <summary> Get a translation of a string from xml language file in memory </summary>
    public static string getString(string name)
    {

        if (!currentLanguageStrings.ContainsKey(name))
        {
            Debug.LogError("The specified string does not exist: " + name);
            return "The specified string does not exist";
        }

        return (string)currentLanguageStrings[name];
    }

    /// <summary> A language selection button is clicked </summary>
    /// <param name="i">0 -> english, 1 -> french, 2 -> german, 3 -> spanish, 4 -> portuguese</param>
    public void onSelectLanguageClick(int i)
    {
        if (UIActivity.scalingRectTransform == false && i != ((int)language))
        {
            int current = ((int)language);
            StartCoroutine(UIActivity.Instance.setNewLanguage(current, i));
            setLanguage(i);
            translateAllTexts();
            setLanguageImage();
        }
    }

    private void setLanguageImage()
    {
        languageImage.sprite = languageSprites[(int)language];
    }

    /// <summary> Translates all the texts </summary>
    private static void translateAllTexts()
    {
        TranslateActivity.Instance.translate();
    }

    /// <summary> Translates a normal string intoowhat is needed to find the Xml node </summary>
    public static string getXMLString(string s)
    {
        return s.Replace(" ", "_").ToLower();
    }

    /// <summary> Get the device lanuage </summary>
    public static string getSystemLanguage()
    {
        switch (Application.systemLanguage.ToString())
        {
            case "Dutch":
                return "dutch";
            case "English":
                return "english";
            case "German":
                return "german";
            case "Polish":
                return "polish";
            case "Portuguese":
                return "portuguese";
            case "Italian":
                return "italian";
            case "Spanish":
                return "spanish";
            case "French":
                return "french";
            case "Russian":
                return "russian";
        }

        return string.Empty;
    }
}
