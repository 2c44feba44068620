/*
 * A fixed lookup table of templates, each with a key, an icon and a count. The static dictionary
 * is filled once, on the first call to Dic, and Lis and Tem both call Dic first. Compound keys are
 * the key parts joined with ":".
 */
using System;
using System.Collections.Generic;
using System.Text;

public class VideoGetFreeTemplate
{
    protected static Dictionary<string, VideoGetFreeTemplate> msData = new Dictionary<string, VideoGetFreeTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// Matches whole key segments by prefix. Lis("P01") builds "P01:", which does not match
    /// "P014:", while Lis("P014") does. With no arguments the prefix is empty, so every entry is
    /// returned.
    /// </summary>
    public static List<VideoGetFreeTemplate> Lis(params object[] keys)
    {
        Dic();
        string mkstr = string.Empty;
        foreach (var k in keys)
        {
            mkstr += k.ToString() + ":";
        }
        List<VideoGetFreeTemplate> mkli = new List<VideoGetFreeTemplate>();
        foreach (var pair in msData)
        {
            if ((pair.Key.ToString() + ":").StartsWith(mkstr))
            {
                mkli.Add(pair.Value);
            }
        }
        return mkli;
    }

    public static Dictionary<string, VideoGetFreeTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before the entries are added, so later calls skip straight to
            // returning the dictionary.
            msIsInit = true;
            VideoGetFreeTemplate t_VideoGetFreeTemplate = null;

            t_VideoGetFreeTemplate = new VideoGetFreeTemplate();
            t_VideoGetFreeTemplate.key = "P014";
            t_VideoGetFreeTemplate.Icon = string.Empty;
            t_VideoGetFreeTemplate.GetfreeTimes = 15;
            msData.Add(t_VideoGetFreeTemplate.key, t_VideoGetFreeTemplate);

            t_VideoGetFreeTemplate = new VideoGetFreeTemplate();
            t_VideoGetFreeTemplate.key = "P015";
            t_VideoGetFreeTemplate.Icon = string.Empty;
            t_VideoGetFreeTemplate.GetfreeTimes = 15;
            msData.Add(t_VideoGetFreeTemplate.key, t_VideoGetFreeTemplate);


        }
        return msData;
    }
    /// <summary>
    /// Joins the keys with ":" for an exact lookup. For example, Tem("P014") finds the entry keyed
    /// "P014", and an unknown key returns null. At least one key is required, because keys[0] is
    /// read before the length is checked.
    /// </summary>
    public static VideoGetFreeTemplate Tem(params object[] keys)
    {
        Dic();
        StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                stringBuilder.Append(":").Append(keys[i].ToString());
            }
        }
        VideoGetFreeTemplate template;
        if (msData.TryGetValue(stringBuilder.ToString(), out template))
        {
            return template;
        }
        return null;
    }

    public string key;

    public string Icon;

    public int GetfreeTimes;

}
