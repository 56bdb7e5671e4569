/// <summary>
/// Plays a sound effect through SoundManager, either by an effect value's name, such as "click", or
/// by a given string.
/// </summary>
public class SoundUtils
{
    public enum effect
    {
        click
    }

    public static void PlaySFX(effect sfx)
    {
        SoundManager.PlaySFX(sfx.ToString());
    }

    public static void PlaySFX(string sfx)
    {
        SoundManager.PlaySFX(sfx);
    }
}
