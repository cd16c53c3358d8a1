/// <summary>
/// Global state of the sister game (OutLow), read and written by UISlcLevelCtrl.
/// </summary>
public class GameData_OutLow
{
    #region game state
    public static int CurGameLevel = 1;                         // current level
    public static bool isPauseGame = false;                     // game paused
    public static float m_dwPlayerHP = 100;                     // player hp
    public static eGameProcess m_currGameProcess = eGameProcess.Begin;     // current game step
    public static int monsterWaves = 0;                         // current monster wave
    public static int m_currMoveIndex = 0;                      // current move point
    public static int npcWaves = 0;                             // current npc wave
    public static int m_wDoorIndex = 0;                         // current door
    #endregion

    #region level data
    /// <summary>
    /// The first monster wave of each level, one entry per level 0 to 13.
    /// </summary>
    public static int[] MonsterInitWavesAtLevel = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
    #endregion
}
