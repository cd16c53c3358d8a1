/// <summary>
/// Lobby-wide settings shared across scenes.
/// </summary>
public class GameData
{
    public static bool m_bIsShowBeginBtn = true;                // show the start button (first visit)
    public static string ScenesName = "Lobby_JF";               // scene the loading scene opens next
    public static string LANGUAGE = "en";                       // "zh" or "en"
}
