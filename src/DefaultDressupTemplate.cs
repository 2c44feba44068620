/*
 * Holds the default outfit table as static data keyed by slot name. Each entry gives a DressKey, a
 * resource name and optional adjustment and effect fields. Dic fills the table on first use, and
 * Lis and Tem both call it first, so any entry point works. Tem does an exact lookup on keys
 * joined with ':', while Lis returns every entry whose key starts with the joined prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;



/// <summary>
/// Each instance is one row of the default dressing table; the empty strings in the rows mean the
/// field is not set for that slot.
/// </summary>
public class DefaultDressupTemplate
{
    /// <summary>
    /// Keyed by the row's key field; shared by every static accessor.
    /// </summary>
    static protected Dictionary<string, DefaultDressupTemplate> msData = new Dictionary<string, DefaultDressupTemplate>();
    static protected bool msIsInit = false;

    public string key;
    public string DressKey;
    public string LocationAdjust;
    public string ResName;
    public string EffectPoint;
    public string EffectName;



    /// <summary>
    /// Joins the keys into a prefix ending in ':' and matches it against each stored key with ':'
    /// appended. Lis("Mshirt") gives "Mshirt:", which matches "Mshirt" but not "Mshirts". Called
    /// with no keys, the prefix is empty and every entry is returned.
    /// </summary>
    static public List<DefaultDressupTemplate> Lis(params object[] keys)
    {
        Dic();

        string s = string.Empty;
        foreach (object k in keys)
        {
            s += k.ToString() + ":";
        }

        List<DefaultDressupTemplate> results = new List<DefaultDressupTemplate>();
        foreach (var kvp in msData)
        {
            // Appending ':' to the stored key makes a key equal to the prefix match as well as
            // longer composite keys.
            if (((kvp.Key).ToString() + ":").StartsWith(s))
            {
                results.Add(kvp.Value);
            }
        }

        return results;
    }

    /// <summary>
    /// Lazy initializer that returns the shared dictionary, building it on the first call.
    /// </summary>
    static public Dictionary<string, DefaultDressupTemplate> Dic()
    {
        if (msIsInit)
            return msData;

        // The flag is set before the rows are added, so a later call returns the table without
        // adding the rows again, which would throw on duplicate keys.
        msIsInit = true;

        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Maxiskirt";noDataObj_New.DressKey = "Maxiskirt_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_Dress_11";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Shoes";noDataObj_New.DressKey = "Shoes_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_Shoes_04";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Necklace";noDataObj_New.DressKey = "";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Fhair";noDataObj_New.DressKey = "Fhair_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_Hair_01";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Mshoes";noDataObj_New.DressKey = "Mshoes_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_MShoes_01";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Mtrousers";noDataObj_New.DressKey = "Mtrousers_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_MTrousers_01";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Mhair";noDataObj_New.DressKey = "Mhair_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_Mhair_01";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Mshirt";noDataObj_New.DressKey = "Mshirt_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "Entities/DressUp/Prefab/CH_MShirt_01";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }
        { DefaultDressupTemplate noDataObj_New = new DefaultDressupTemplate();noDataObj_New.key = "Mskin";noDataObj_New.DressKey = "Mskin_01";noDataObj_New.LocationAdjust = "";noDataObj_New.ResName = "CH_Ayr_01_d|CH_Ayr_02_d";noDataObj_New.EffectPoint = "";noDataObj_New.EffectName = "";msData.Add(noDataObj_New.key, noDataObj_New); }


        return msData;
    }

    //获取模板数据
    static public DefaultDressupTemplate Tem(params object[] keys)
    {
        Dic();

        // Needs at least one key; an empty call throws on keys[0]. With several keys, ("A", 1)
        // becomes "A:1".
        System.Text.StringBuilder key = new System.Text.StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
            for (int i = 1; i < keys.Length; i++)
                key.Append(":").Append(keys[i].ToString());

        // Returns null rather than throwing when no row has that exact key.
        if (msData.TryGetValue(key.ToString(), out DefaultDressupTemplate o))
            return o;

        return null;
    }
    
}
