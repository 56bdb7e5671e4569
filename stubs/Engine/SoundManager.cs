using UnityEngine;

/// <summary>
/// Stand-in for the sound plug-in: no device plays here; it keeps what would be playing and the
/// mute switches.
/// </summary>
public class SoundManager
{
    public static bool musicMuted;
    public static bool sfxMuted;
    public static string connection;
    public static string lastSFX;

    public static void MuteMusic(bool mute)
    {
        musicMuted = mute;
    }

    public static void MuteSFX(bool mute)
    {
        sfxMuted = mute;
    }

    public static void PlayConnection(string name, bool loop = true, int delay = 0)
    {
        connection = name;
    }

    public static void PlaySFX(string name)
    {
        if (!sfxMuted)
            lastSFX = name;
    }
}
