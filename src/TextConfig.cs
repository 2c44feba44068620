/*
 * Provides one language-dependent text entry. It uses the same lazily built, ':'-keyed static
 * table and Lis/Dic/Tem accessors as the other template classes. The settings language at the
 * first call picks the Chinese or English text.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class TextConfig
{
    protected static Dictionary<string, TextConfig> msData = new Dictionary<string, TextConfig>();
    protected static bool msIsInit = false;//表示是否初始化过的变量

    public string key;
    public string text;


    /// <summary>
    /// 读取list数据
    /// </summary>
    public static List<TextConfig> Lis(params System.Object[] keys)
    {
        Dic();
        string _str = string.Empty;
        foreach (object tmp in keys)
        {
            _str += tmp.ToString() + ":";
        }
        List<TextConfig> _list = new List<TextConfig>();
        foreach (KeyValuePair<string, TextConfig> kv in msData)
        {
            if ((kv.Key.ToString() + ":").StartsWith(_str))
            {
                _list.Add(kv.Value);
            }
        }
        return _list;
    }

    /// <summary>
    /// 读取字典数据
    /// </summary>
    public static Dictionary<string, TextConfig> Dic()
    {
        if (!msIsInit)
        {
            // The language is read only during this first build; later changes to the setting do
            // not refill the table.
            msIsInit = true;
            TextConfig _temp;
            string _language = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
			if(_language == "chinese")
			{
						_temp = new TextConfig();
_temp.key = "libbyshow";
// The text holds three fields, each terminated by '|'.
_temp.text = "show@studio.example|莉比公主每周之星|我要参与莉比公主每周之星评选赛！!|";
msData.Add(_temp.key, _temp);
			}else{
						_temp = new TextConfig();
_temp.key = "libbyshow";
_temp.text = "show@studio.example|Submit for Princess Libby Show|Tell us your story about Princess Libby.|";
msData.Add(_temp.key, _temp);
			}
        }
        return msData;
    }

    /// <summary>
    /// 读取单条数据
    /// </summary>
    public static TextConfig Tem(params System.Object[] keys)
    {
        Dic();
        // Tem("libbyshow") returns the single entry; any other key returns null.
        StringBuilder _sb = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                _sb.Append(":").Append(keys[i].ToString());
            }
        }

        TextConfig _retemp;
        if (msData.TryGetValue(_sb.ToString(), out _retemp))
        {
            return _retemp;
        }
        else
        {
            return null;
        }
    }
}
