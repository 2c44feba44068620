/*
 * Fills the Text from the strings template under stringKey, replacing each %# with a newline;
 * Start applies it, and Reset(string) swaps the key and reapplies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    [RequireComponent(typeof(Text))]
    public class TextAdapter : MonoBehaviour
    {
        public string stringKey = string.Empty;

        // Use this for initialization
        void Awake()
        {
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
            Text txt = gameObject.GetComponent<Text>();

            // An empty key or a missing Text leaves the current text as it is.
            if (txt != null && stringKey != string.Empty)
            {
                //编辑器要求换行换成\n，真机上的stringkey不能实现这一要求（存在\n带换行符无法兼容），需要将字符串中的%#替换为换行符
                if (StringsTemplate.Tem(stringKey).text.Contains("%#"))
                {
                    txt.text = StringsTemplate.Tem(stringKey).text.Replace("%#", "\n");
                }
                else
                {
                    txt.text = StringsTemplate.Tem(stringKey).text;
                }
            }
        }

        public void Reset(string newStringKey)
        {
            // Stores the key first so later Reset calls keep using it.
            stringKey = newStringKey;
            Reset();
        }

        public string GetStringKey()
        {
            return stringKey;
        }
    }
}
