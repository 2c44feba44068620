// The maker's sound-effect key constants used by the shared DisplayBar.
/// <summary>
/// Keys handed to Common.PlaySoundEffect. No row of SoundTemplate has these keys, so
/// Common.PlaySoundEffect logs "not found SoundEffect key" and plays nothing for them.
/// </summary>
public static class SoundEffectNames
{
    public const string TOY = "TOY";
    public const string MK_SET_UP = "MK_SET_UP";
}
