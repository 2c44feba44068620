// The maker's settings reader: the game's settings asset (its Language) loaded through Resources from the asset's type name; English unless the asset says Chinese.
using UnityEngine;

namespace TORVILOR
{
    public class SettingAsset : ScriptableObject
    {
        public enum LanguageType
        {
            English,
            Chinese
        }

        public LanguageType Language = LanguageType.English;
    }

    // Reads the TAsset registered under Resources path typeof(TAsset).Name ("SettingAsset"); without
    // one, a default asset.
    public class IScriptableObjectReader<TReader, TAsset> where TAsset : ScriptableObject
    {
        static TAsset sDefault;

        public static TAsset ScriptableObject
        {
            get
            {
                TAsset asset = Resources.Load<TAsset>(typeof(TAsset).Name);
                if (asset != null)
                {
                    return asset;
                }
                if (sDefault == null)
                {
                    sDefault = UnityEngine.ScriptableObject.CreateInstance<TAsset>();
                }
                return sDefault;
            }
        }
    }

    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
    }
}
