using UnityEngine;

/// <summary>
/// The language the texts are shown in: the system language when the language table has a
/// column for it, else English.
/// </summary>
public class languageText
{
    public static SystemLanguage GetApplicationSystemLanguage()
    {
        if (System.Array.IndexOf(preColorTeach.languageCSV.m_ArrayData[0], Application.systemLanguage.ToString()) > 0)
        {
            return Application.systemLanguage;
        }
        return SystemLanguage.English;
    }
}
