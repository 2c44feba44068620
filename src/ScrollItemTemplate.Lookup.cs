using System.Text;
using System.Collections.Generic;

public partial class ScrollItemTemplate
{
    protected static Dictionary<string, ScrollItemTemplate> msData = new Dictionary<string, ScrollItemTemplate>();
    protected static bool msIsInit = false;

    /// <summary>
    /// Fills the table on the first call (rows in ScrollItemTemplate.Rows.cs) and returns it every
    /// time after that. As in the sibling tables, msIsInit is set before the rows are added.
    /// </summary>
    public static Dictionary<string, ScrollItemTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            AddRows();
        }
        return msData;
    }

    /// <summary>
    /// Looks up one entry by composite key: the parts are joined with ':' in order, so Tem("a", 2)
    /// looks for "a:2". Needs at least one key, and returns null when no entry matches.
    /// </summary>
    public static ScrollItemTemplate Tem(params object[] keys) {
        Dic();//判断是否实例化
        StringBuilder key = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1) {
            for (int i = 1; i < keys.Length; i++) {
                key.Append(":").Append(keys[i].ToString());
            }
        }
        ScrollItemTemplate tem;
        if (msData.TryGetValue(key.ToString(), out tem)) {
            return tem;
        } else {
            return null;
        }
    }
}
