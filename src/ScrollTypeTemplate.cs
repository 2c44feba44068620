/*
 * Holds a fixed table of scroll categories. Each category has a short string key and carries its
 * group (Type), the two icon sprite names for its tab, the LockType group it belongs to, and two
 * pairs of lock and free flags. Dic builds the table lazily on its first call by adding every row
 * to the shared static dictionary. Tem and Lis each call Dic before reading, so callers may use
 * any of the three first. Tem finds one row by joining its arguments with colons into an exact
 * key, while Lis collects every row whose key, followed by a colon, starts with the colon-joined
 * arguments.
 */
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Each instance is one row with only public fields; the static members own the single table that
/// all rows live in.
/// </summary>
public class ScrollTypeTemplate
{
    /// <summary>
    /// Dictionary key for the row, which must be unique across all rows because Dictionary.Add in
    /// Dic throws ArgumentException on a repeat. The default comparer is case-sensitive, so Crown,
    /// P012crown and HairCrown are three separate rows.
    /// </summary>
    public string key;
    /// <summary>
    /// Groups rows; the table uses DressUp, NailShop, MDressUp, MakeCrown, HairCut, MakeUp,
    /// TakePhoto and PhotoShop. Lis matches on key, not on this field, so Lis("DressUp") returns an
    /// empty list, and grouping by Type means filtering the values of Dic().
    /// </summary>
    public string Type;
    /// <summary>
    /// Sprite name for the tab in its normal state. In every row that has an icon, SelectedIcon is
    /// this name with _a appended, and both are empty in the four MakeCrown rows.
    /// </summary>
    public string NormalIcon;
    public string SelectedIcon;
    /// <summary>
    /// One of Costume, Nail, Eyre, Libby or Date. Rows of the same Type share a LockType here:
    /// DressUp and MakeCrown both use Costume, HairCut and MakeUp both use Libby, and TakePhoto and
    /// PhotoShop both use Date.
    /// </summary>
    public string LockType;
    /// <summary>
    /// In every row IsLocked_cn equals CanGetFree_cn, and IsLocked equals CanGetFree. The _cn pair
    /// differs from the plain pair only in CrownColor and CrownSpec, where the plain pair is true
    /// and the _cn pair false.
    /// </summary>
    public bool IsLocked_cn;
    public bool CanGetFree_cn;
    public bool IsLocked;
    public bool CanGetFree;

    /// <summary>
    /// Returns every row whose key starts with the given segments, matched whole segment by whole
    /// segment. For example, Lis("Mask") builds the prefix Mask: and compares it with Mask: (match)
    /// and Maxiskirt: (no match). With no arguments the prefix is empty and every row is returned;
    /// since no key here contains a colon, two or more arguments give an empty list. Adding to or
    /// removing from the returned list leaves the table alone, though its items are the shared row
    /// objects.
    /// </summary>
    public static List<ScrollTypeTemplate> Lis(params object[] keys) {
        Dic();//判断是否实例化
        string fkey = string.Empty;
        // A null element throws NullReferenceException on ToString. Each segment is followed by a
        // colon, so arguments A and B give the prefix A:B:.
        foreach (object item in keys) {
            fkey += item.ToString() + ":";
        }
        List<ScrollTypeTemplate> lis = new List<ScrollTypeTemplate>();
        foreach (KeyValuePair<string, ScrollTypeTemplate> item in msData) {
            // Appending the colon to the stored key stops a prefix from matching part of a
            // segment: Lis("Rin") builds Rin:, which Ring: does not start with, so Ring is not
            // returned.
            if ((item.Key.ToString() + ":").StartsWith(fkey)) {
                lis.Add(item.Value);
            }
        }
        return lis;
    }


    /// <summary>
    /// The one table shared by Dic, Tem and Lis. Because it is static and filled in place, every
    /// caller gets the same row objects, and a change to a row's field is seen by all later
    /// lookups.
    /// </summary>
    protected static Dictionary<string, ScrollTypeTemplate> msData = new Dictionary<string, ScrollTypeTemplate>();
    /// <summary>
    /// Set to true at the start of the first Dic call, before any row is added. Once true, Dic
    /// returns msData without adding the rows again, which would otherwise throw on the duplicate
    /// keys.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Fills msData on its first call and returns the same dictionary on every call. The rows are
    /// added in one pass; if an Add threw, msIsInit would already be true, and later calls would
    /// return only the rows added so far.
    /// </summary>
    public static Dictionary<string, ScrollTypeTemplate> Dic() {
        if (!msIsInit) {
            msIsInit = true;
            // One variable is reused: each row is a new instance assigned to tem, filled, then
            // added by its own key, so every dictionary entry is a distinct object.
            ScrollTypeTemplate tem = new ScrollTypeTemplate();
            tem.key = @"P012crown";
            tem.Type = @"DressUp";
            tem.NormalIcon = @"p011_typeicon04";
            tem.SelectedIcon = @"p011_typeicon04_a";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            // A row is added only after all its fields are set; the dictionary key is taken from
            // its key field, so the two always agree.
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"P012hair";
            tem.Type = @"DressUp";
            tem.NormalIcon = @"p011_typeicon01";
            tem.SelectedIcon = @"p011_typeicon01_a";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // The DressUp rows mix P012-prefixed keys with plain ones. P012crown and P012hair use
            // p011 icons, the same names as HairCrown and Fhair, while the other four use p012
            // icons.
            tem.key = @"Maxiskirt";
            tem.Type = @"DressUp";
            tem.NormalIcon = @"p012_typeicon03";
            tem.SelectedIcon = @"p012_typeicon03_a";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mask";
            tem.Type = @"DressUp";
            tem.NormalIcon = @"p012_typeicon01";
            tem.SelectedIcon = @"p012_typeicon01_a";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Necklace";
            tem.Type = @"DressUp";
            tem.NormalIcon = @"p012_typeicon02";
            tem.SelectedIcon = @"p012_typeicon02_a";
            tem.LockType = @"Costume";
            // Necklace is the only DressUp row with all four flags true.
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Shoes";
            tem.Type = @"DressUp";
            tem.NormalIcon = @"p012_typeicon04";
            tem.SelectedIcon = @"p012_typeicon04_a";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // The six NailShop rows use the Nail lock type and p014 icons numbered 01 to 06 in row
            // order; none of them sets a flag.
            tem.key = @"NailShape";
            tem.Type = @"NailShop";
            tem.NormalIcon = @"p014_typeicon01";
            tem.SelectedIcon = @"p014_typeicon01_a";
            tem.LockType = @"Nail";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"NailColor";
            tem.Type = @"NailShop";
            tem.NormalIcon = @"p014_typeicon02";
            tem.SelectedIcon = @"p014_typeicon02_a";
            tem.LockType = @"Nail";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"NailPaper";
            tem.Type = @"NailShop";
            tem.NormalIcon = @"p014_typeicon03";
            tem.SelectedIcon = @"p014_typeicon03_a";
            tem.LockType = @"Nail";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"NailDiamond";
            tem.Type = @"NailShop";
            tem.NormalIcon = @"p014_typeicon04";
            tem.SelectedIcon = @"p014_typeicon04_a";
            tem.LockType = @"Nail";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Ring";
            tem.Type = @"NailShop";
            tem.NormalIcon = @"p014_typeicon05";
            tem.SelectedIcon = @"p014_typeicon05_a";
            tem.LockType = @"Nail";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Bracelet";
            tem.Type = @"NailShop";
            tem.NormalIcon = @"p014_typeicon06";
            tem.SelectedIcon = @"p014_typeicon06_a";
            tem.LockType = @"Nail";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // MDressUp rows use the Eyre lock type and p016 icons 01 to 07 in row order. Mcravat
            // and Mshoes are the two with all four flags set.
            tem.key = @"Mskin";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon01";
            tem.SelectedIcon = @"p016_typeicon01_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mhair";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon02";
            tem.SelectedIcon = @"p016_typeicon02_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mcravat";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon03";
            tem.SelectedIcon = @"p016_typeicon03_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mshirt";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon04";
            tem.SelectedIcon = @"p016_typeicon04_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mcloth";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon05";
            tem.SelectedIcon = @"p016_typeicon05_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mtrousers";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon06";
            tem.SelectedIcon = @"p016_typeicon06_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Mshoes";
            tem.Type = @"MDressUp";
            tem.NormalIcon = @"p016_typeicon07";
            tem.SelectedIcon = @"p016_typeicon07_a";
            tem.LockType = @"Eyre";
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // Crown starts the MakeCrown group. Any code that reads NormalIcon or SelectedIcon for
            // these four rows gets an empty string rather than a sprite name.
            tem.key = @"Crown";
            tem.Type = @"MakeCrown";
            // MakeCrown entries have empty icons. No table names their pack, and the empty one
            // made the lock check throw; Costume is inferred from the P012 crowns.
            tem.NormalIcon = @"";
            tem.SelectedIcon = @"";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // CrownColor, like CrownSpec below, sets IsLocked and CanGetFree but leaves both _cn
            // flags false, so the two flag pairs give different answers for it.
            tem.key = @"CrownColor";
            tem.Type = @"MakeCrown";
            tem.NormalIcon = @"";
            tem.SelectedIcon = @"";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"CrownDiamond";
            tem.Type = @"MakeCrown";
            tem.NormalIcon = @"";
            tem.SelectedIcon = @"";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"CrownSpec";
            tem.Type = @"MakeCrown";
            tem.NormalIcon = @"";
            tem.SelectedIcon = @"";
            tem.LockType = @"Costume";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // HairCut rows reuse the p011 icon names of the P012 DressUp rows and share the Libby
            // lock type with MakeUp. HairPartco is the only one with flags set.
            tem.key = @"Fhair";
            tem.Type = @"HairCut";
            tem.NormalIcon = @"p011_typeicon01";
            tem.SelectedIcon = @"p011_typeicon01_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"HairColor";
            tem.Type = @"HairCut";
            tem.NormalIcon = @"p011_typeicon02";
            tem.SelectedIcon = @"p011_typeicon02_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"HairPartco";
            tem.Type = @"HairCut";
            tem.NormalIcon = @"p011_typeicon03";
            tem.SelectedIcon = @"p011_typeicon03_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"HairCrown";
            tem.Type = @"HairCut";
            tem.NormalIcon = @"p011_typeicon04";
            tem.SelectedIcon = @"p011_typeicon04_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // MakeUp rows use p013 icons, but not in row order: Eyebrow takes 01, Eyeline 03 and
            // Eyeshadow 02. Eyeline, Blusher and Lipgloss set all four flags.
            tem.key = @"Eyebrow";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon01";
            tem.SelectedIcon = @"p013_typeicon01_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Eyeline";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon03";
            tem.SelectedIcon = @"p013_typeicon03_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Eyeshadow";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon02";
            tem.SelectedIcon = @"p013_typeicon02_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Eyelash";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon04";
            tem.SelectedIcon = @"p013_typeicon04_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Blusher";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon05";
            tem.SelectedIcon = @"p013_typeicon05_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Facepaint";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon06";
            tem.SelectedIcon = @"p013_typeicon06_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Lipcolor";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon07";
            tem.SelectedIcon = @"p013_typeicon07_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Lipgloss";
            tem.Type = @"MakeUp";
            tem.NormalIcon = @"p013_typeicon08";
            tem.SelectedIcon = @"p013_typeicon08_a";
            tem.LockType = @"Libby";
            tem.IsLocked_cn = true;
            tem.CanGetFree_cn = true;
            tem.IsLocked = true;
            tem.CanGetFree = true;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            // The TakePhoto and PhotoShop rows share the Date lock type and one icon series,
            // p001_typeicon01 through 07, running across both groups in row order. None of them
            // sets a flag.
            tem.key = @"FMove";
            tem.Type = @"TakePhoto";
            tem.NormalIcon = @"p001_typeicon01";
            tem.SelectedIcon = @"p001_typeicon01_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"ManMove";
            tem.Type = @"TakePhoto";
            tem.NormalIcon = @"p001_typeicon02";
            tem.SelectedIcon = @"p001_typeicon02_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Commove";
            tem.Type = @"TakePhoto";
            tem.NormalIcon = @"p001_typeicon03";
            tem.SelectedIcon = @"p001_typeicon03_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"PhotoBg";
            tem.Type = @"TakePhoto";
            tem.NormalIcon = @"p001_typeicon04";
            tem.SelectedIcon = @"p001_typeicon04_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Particle";
            tem.Type = @"TakePhoto";
            tem.NormalIcon = @"p001_typeicon05";
            tem.SelectedIcon = @"p001_typeicon05_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Filter";
            tem.Type = @"PhotoShop";
            tem.NormalIcon = @"p001_typeicon06";
            tem.SelectedIcon = @"p001_typeicon06_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
            tem = new ScrollTypeTemplate();
            tem.key = @"Picicon";
            tem.Type = @"PhotoShop";
            tem.NormalIcon = @"p001_typeicon07";
            tem.SelectedIcon = @"p001_typeicon07_a";
            tem.LockType = @"Date";
            tem.IsLocked_cn = false;
            tem.CanGetFree_cn = false;
            tem.IsLocked = false;
            tem.CanGetFree = false;
            msData.Add(tem.key, tem);
        }
        // Returned on every call, whether or not this call filled it. Callers get the live
        // dictionary, so adding or removing entries through it changes what Tem and Lis see.
        return msData;
    }
    /// <summary>
    /// Returns the row whose key equals the arguments joined with colons, or null when none
    /// matches. Tem("Mask") returns the Mask row, while Tem("Mask", 1) looks for Mask:1 and returns
    /// null, since no key here has a colon.
    /// </summary>
    public static ScrollTypeTemplate Tem(params object[] keys) {
        Dic();//判断是否实例化
        // At least one argument is required: with none, keys[0] throws IndexOutOfRangeException.
        // Only each argument's ToString is used, so any object whose ToString yields Mask finds
        // the same row as the string.
        StringBuilder key = new StringBuilder(keys[0].ToString());
        // Unlike Lis, no trailing colon is added, so the match is exact rather than by prefix.
        if (keys.Length > 1) {
            for (int i = 1; i < keys.Length; i++) {
                key.Append(":").Append(keys[i].ToString());
            }
        }
        ScrollTypeTemplate tem;
        // A miss is not an error here: the caller gets null and must check it before reading any
        // field.
        if (msData.TryGetValue(key.ToString(), out tem)) {
            return tem;
        } else {
            return null;
        }
    }
}
