/*
 * Sets the Image's sprite from a named atlas by language: Awake loads the atlas from
 * UIResources/UIAtlas, and Reset, called from Start or again later, picks the Chinese or English
 * sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    [RequireComponent(typeof(Image))]
    public class SpriteAdapter : MonoBehaviour
    {
        protected Sprite sprite;
        protected UnityEngine.U2D.SpriteAtlas mAtlas;

        public string mAtlasName;
        public string mSpriteCnName;
        public string mSpriteEngName;

        // Use this for initialization
        void Awake()
        {
            mAtlas = Resources.Load<UnityEngine.U2D.SpriteAtlas>("UIResources/UIAtlas/" + mAtlasName);
        }

        void Start()
        {
            Reset();
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Reset()
        {
            Image img = gameObject.GetComponent<Image>();
            string curProLanguage = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
            // Language names are compared lowercase, so only "chinese" selects mSpriteCnName;
            // every other language uses mSpriteEngName.
            if (curProLanguage.ToLower() == "chinese")
            {
                sprite = mAtlas.GetSprite(mSpriteCnName);
            }
            else
            {
                sprite = mAtlas.GetSprite(mSpriteEngName);
            }

            img.sprite = sprite;
        }

        public Sprite GetSrpite()
        {
            return sprite;
        }
    }
}
