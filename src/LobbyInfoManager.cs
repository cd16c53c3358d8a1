using UnityEngine;

/// <summary>
/// Sets up the lobby's game settings when the lobby opens.
/// </summary>
public class LobbyInfoManager
{
    static LobbyInfoManager m_instance = null;

    // lazy singleton
    public static LobbyInfoManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LobbyInfoManager();
            }
            return m_instance;
        }
    }

    #region init
    /// <summary>
    /// Picks the language from the system language: "zh" for any Chinese, else "en".
    /// </summary>
    public void SetGameInitInfo()
    {
        SystemLanguage eLanguage = Application.systemLanguage;
        if (eLanguage == SystemLanguage.Chinese || eLanguage == SystemLanguage.ChineseSimplified || eLanguage == SystemLanguage.ChineseTraditional)
        {
            GameData.LANGUAGE = "zh";
        }
        else
        {
            GameData.LANGUAGE = "en";
        }
    }
    #endregion
}
