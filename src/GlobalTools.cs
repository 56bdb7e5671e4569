using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalTools
{
    //版署版本
    public static bool isBanshu = false;
    public static bool GameDebug;
    public static bool LoadLocal;
    public static bool isUpToDate;
    public static bool VIP;
    public static bool HasShare = true;

    public static string GameUrl = string.Empty;
    public static string GameIP = string.Empty;
    public static int GamePort;
    public static string LogIP = string.Empty;
    public static int LogPort;

    public static long ClientTime;
    public static long ClientVer;
    public static int CacheVer;
    public static string CacheUrl = string.Empty;

    //PreLoading之后进入的场景
    public static string NextStage = string.Empty;

    /// <summary>
    /// Goes to a scene through the PreLoading scene, which loads it behind its bar.
    /// </summary>
    public static void GotoStage(string stage)
    {
        NextStage = stage;
        SceneManager.LoadScene("PreLoading");
    }

    /// <summary>
    /// False, and back to the DownLoad scene, when the game settings were never read.
    /// </summary>
    public static bool GotoInitDate()
    {
        if (UnitySingleton<GameManager>.Instance.GameSetting == null)
        {
            SceneManager.LoadScene("DownLoad");
            return false;
        }
        return true;
    }
}
