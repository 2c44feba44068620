using UnityEngine;

namespace Host.Prefabs
{
    /// <summary>
    /// The sound clips under Resources "Audio/": one blank clip for every file name the SoundTemplate
    /// table lists (a row may list several, joined by ':'), loaded as Common.PlaySoundEffect does.
    /// </summary>
    public static class Audio
    {
        public static void Register()
        {
            foreach (SoundTemplate row in SoundTemplate.Dic().Values)
            {
                foreach (string name in row.Name.Split(':'))
                {
                    if (name.Length > 0)
                    {
                        Player.RegisterAsset("Audio/" + name, new AudioClip { name = name });
                    }
                }
            }
        }
    }
}
