/*
 * Holds seven daily sign-in rewards keyed day1 to day7. Dic builds them lazily into a shared
 * static dictionary, and they are read through Tem for one exact key or through Lis for a
 * colon-segment prefix; both call Dic first.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class SignInTemplate
{
    public string key;
    public string Icon;
    public string RewardIcon;
    /// <summary>
    /// Names a reward for days 1, 4 and 7, each with RewardCount 1. On days 2, 3, 5 and 6 it is
    /// empty, and RewardCount alone carries the amount (3, 5, 10, 12), all with the p023_gift02_a
    /// icon. The text before the underscore matches a ScrollTypeTemplate key: Lipcolor, Fhair,
    /// Maxiskirt.
    /// </summary>
    public string Reward;
    public int RewardCount;

    public static List<SignInTemplate> Lis(params object[] keys) {
        Dic();//判断是否实例化
        string fkey = string.Empty;
        foreach (object item in keys) {
            fkey += item.ToString() + ":";
        }
        List<SignInTemplate> lis = new List<SignInTemplate>();
        foreach (KeyValuePair<string, SignInTemplate> item in msData) {
            // The trailing colon keeps Lis("day1") from matching a key such as day10: the key
            // becomes day10:, which does not start with day1:.
            if ((item.Key.ToString() + ":").StartsWith(fkey)) {
                lis.Add(item.Value);
            }
        }
        return lis;
    }


    protected static Dictionary<string, SignInTemplate> msData = new Dictionary<string, SignInTemplate>();
    protected static bool msIsInit = false;

    public static Dictionary<string, SignInTemplate> Dic() {
        if (!msIsInit) {
            msIsInit = true;
            SignInTemplate tem = new SignInTemplate();
            // Icon is empty in every row; only RewardIcon holds a sprite name.
            tem.key = @"day1";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift01";
            tem.Reward = @"Lipcolor_13";
            tem.RewardCount = 1;
            msData.Add(tem.key, tem);
            tem = new SignInTemplate();
            tem.key = @"day2";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift02_a";
            tem.Reward = @"";
            tem.RewardCount = 3;
            msData.Add(tem.key, tem);
            tem = new SignInTemplate();
            tem.key = @"day3";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift02_a";
            tem.Reward = @"";
            tem.RewardCount = 5;
            msData.Add(tem.key, tem);
            tem = new SignInTemplate();
            tem.key = @"day4";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift04";
            tem.Reward = @"Fhair_08";
            tem.RewardCount = 1;
            msData.Add(tem.key, tem);
            tem = new SignInTemplate();
            tem.key = @"day5";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift02_a";
            tem.Reward = @"";
            tem.RewardCount = 10;
            msData.Add(tem.key, tem);
            tem = new SignInTemplate();
            tem.key = @"day6";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift02_a";
            tem.Reward = @"";
            tem.RewardCount = 12;
            msData.Add(tem.key, tem);
            tem = new SignInTemplate();
            tem.key = @"day7";
            tem.Icon = @"";
            tem.RewardIcon = @"p023_gift07";
            tem.Reward = @"Maxiskirt_11";
            tem.RewardCount = 1;
            msData.Add(tem.key, tem);
        }
        return msData;
    }
    /// <summary>
    /// Tem("day3") returns the day3 row with RewardCount 5, while an unknown day such as day8
    /// returns null.
    /// </summary>
    public static SignInTemplate Tem(params object[] keys) {
        Dic();//判断是否实例化
        StringBuilder key = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1) {
            for (int i = 1; i < keys.Length; i++) {
                key.Append(":").Append(keys[i].ToString());
            }
        }
        SignInTemplate tem;
        if (msData.TryGetValue(key.ToString(), out tem)) {
            return tem;
        } else {
            return null;
        }
    }
}
