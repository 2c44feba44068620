/*
 * Holds a fixed table of store items built in code the first time it is used. Each item pairs a
 * key with an icon name and an in-app purchase id. Lis and Tem both call Dic first, and Dic fills
 * the shared static dictionary on its first run, so no separate setup call is needed. Tem joins
 * its arguments with ':' for an exact lookup. Lis returns every entry whose key begins with the
 * given ':'-separated segments.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class StoreTemplate
{
    /// <summary>
    /// Keyed by each entry's key field; all three accessors read this one instance.
    /// </summary>
    protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate>();
    protected static bool msIsInit = false;//表示是否初始化过的变量

    public string key;
    public string Icon;
    public string IapId;


    /// <summary>
    /// 读取list数据
    /// </summary>
    public static List<StoreTemplate> Lis(params System.Object[] keys)
    {
        Dic();
        // Lis("GetAll") searches for "GetAll:", and "GetAll_name:" does not start with it, so only
        // the "GetAll" entry matches; with no arguments every entry matches.
        string _str = string.Empty;
        foreach (object tmp in keys)
        {
            _str += tmp.ToString() + ":";
        }
        List<StoreTemplate> _list = new List<StoreTemplate>();
        foreach (KeyValuePair<string, StoreTemplate> kv in msData)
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
    public static Dictionary<string, StoreTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before filling, so the table is built only once; a repeated key
            // would make Dictionary.Add throw ArgumentException.
            msIsInit = true;
            StoreTemplate _temp;
            _temp = new StoreTemplate();
_temp.key = "GetAll_name";
_temp.Icon = "p022_fullversion";
_temp.IapId = "lb20180926lrnfullversionname";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "GetAll";
_temp.Icon = "p022_fullversion";
_temp.IapId = "lb20180926lrnfullversion";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "GetAll_true";
_temp.Icon = "p022_fullversion";
_temp.IapId = "lb20180926lrnbeforediscount";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "Costume";
_temp.Icon = "p022_costume";
_temp.IapId = "lb20180926lrncostume";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "Eyre";
_temp.Icon = "p022_eyrecostume";
_temp.IapId = "lb20180926lrneyre";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "Nail";
_temp.Icon = "p022_nail";
_temp.IapId = "lb20180926lrnnail";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "Spa";
_temp.Icon = "p022_spa";
_temp.IapId = "lb20180926lrnspa";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "Libby";
_temp.Icon = "p022_libby";
_temp.IapId = "lb20180926lrnlibby";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "Date";
_temp.Icon = "p022_date";
_temp.IapId = "lb20180926lrndate";
msData.Add(_temp.key, _temp);
_temp = new StoreTemplate();
_temp.key = "NoAds";
_temp.Icon = "p022_noads";
_temp.IapId = "lb20180926lrnnoads";
msData.Add(_temp.key, _temp);
        }
        return msData;
    }

    /// <summary>
    /// 读取单条数据
    /// </summary>
    public static StoreTemplate Tem(params System.Object[] keys)
    {
        Dic();
        // An empty argument list throws at keys[0]; Tem("Spa") looks up "Spa" directly, and a
        // missing key yields null.
        StringBuilder _sb = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                _sb.Append(":").Append(keys[i].ToString());
            }
        }

        StoreTemplate _retemp;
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
