/*
 * Builds a fixed table of dress-up item records in code and keeps it in one static dictionary
 * keyed by strings such as "Ring_02". Dic fills that dictionary on its first call and hands back
 * the same dictionary on every call. Tem joins its arguments with ":" and returns the one record
 * with exactly that key, or null. Lis returns every record whose key, read as colon-separated
 * segments, begins with the given segments. Tem and Lis both call Dic before reading, so callers
 * never need to prepare the table first. Callers get the stored records themselves, not copies, so
 * editing a field changes what every later lookup sees.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One row of the dress-up table. Instances have no behaviour of their own; the static members
/// below create, store and look them up. In Dic each stored row gets its own new object, and all
/// twelve fields are assigned explicitly, even where the value equals the field's default.
/// </summary>
public class DressupTemplate
{
    /// <summary>
    /// The lookup key, unique within msData because Dictionary.Add rejects a repeat. Stored keys
    /// are a prefix, an underscore and a two-digit number, e.g. "Eyeline_07". No stored key
    /// contains ":". As a result, Tem finds a row only when called with one argument, and Lis with
    /// two or more arguments always returns an empty list.
    /// </summary>
    public string key;
    /// <summary>
    /// Every row in the table assigns the empty string here. Nothing stored can be told apart by
    /// this field; the category of a row shows only in its key prefix, such as "Mask_" or
    /// "Mcloth_".
    /// </summary>
    public string Type;
    /// <summary>
    /// LocationAdjust is non-empty only in the HairColor_ and HairPartco_ rows. There it holds four
    /// numbers separated by underscores, such as "11_10_10_255"; everywhere else it is the empty
    /// string. The class keeps the value only as text, so any reader must split it on '_' and parse
    /// the parts itself. A malformed string would fail in that reading code, not here.
    /// </summary>
    public string LocationAdjust;
    /// <summary>
    /// ResName is the main asset reference of a row, in one of three forms. Most rows hold a
    /// path-style string under "Entities/", "Particles/" or "CH_Nails_0/". The Mskin_ rows hold two
    /// bare names joined by '|'. The rest hold the empty string: all HairColor_ and HairPartco_
    /// rows, plus the first row of NailDiamond_, Ring_, Bracelet_, Mask_, Necklace_, P012crown_,
    /// HairCrown_, Mcravat_ and Mcloth_.
    /// </summary>
    public string ResName;
    /// <summary>
    /// EffectPoint is empty except in two sets of rows. Mask_09 and rows 04 and 06 of both crown
    /// categories hold "Bip001_Head"; Maxiskirt_02, _04 and _05 hold "Bip001". Each of those rows
    /// also sets EffectName, but the reverse does not hold. The NailDiamond_, Ring_ and Bracelet_
    /// rows that name an effect leave EffectPoint empty, so code reading them must accept an effect
    /// with no point given.
    /// </summary>
    public string EffectPoint;
    /// <summary>
    /// EffectName is non-empty in NailDiamond_02 to _11, Bracelet_02 to _11, Ring_08 to _11,
    /// Mask_09, Maxiskirt_02/_04/_05 and crown rows 04 and 06 in both crown categories. In
    /// NailDiamond_ and Bracelet_ one name repeats across the category. In Ring_ the number in the
    /// effect name is one less than the key's, e.g. Ring_10 carries "gfx143_ring_09". Mask_09
    /// instead carries "gfx159_mask_09", matching its key rather than its prefab, which ends in
    /// _08.
    /// </summary>
    public string EffectName;
    /// <summary>
    /// WingName is set only in Maxiskirt_08 ("CH_Wing_07") and Maxiskirt_09 ("CH_Wing_08"). In
    /// both, the wing number follows the dress prefab number (CH_Dress_07 and CH_Dress_08), not the
    /// key number.
    /// </summary>
    public string WingName;
    /// <summary>
    /// The five IsShow flags are true only in the Mcloth_ rows from 02 to 08; every other row sets
    /// them all to false. IsShowArm in particular is true in Mcloth_03 alone. Anything that
    /// branches on it therefore reacts to that single row.
    /// </summary>
    public bool IsShowArm;
    /// <summary>
    /// IsShowLeftHand and IsShowRightHand always hold the same value within a row. Both are true
    /// only in Mcloth_02 and Mcloth_03 and false everywhere else, so no row shows one hand without
    /// the other.
    /// </summary>
    public bool IsShowLeftHand;
    public bool IsShowRightHand;
    /// <summary>
    /// IsShowBelly and IsShowPit are paired the same way: both true in Mcloth_02 to Mcloth_08, both
    /// false elsewhere. Mcloth_04 to _08 therefore differ from Mcloth_02 only in the two hand
    /// flags, and from Mcloth_03 also in the arm flag.
    /// </summary>
    public bool IsShowBelly;
    public bool IsShowPit;

    //查找ID以下的列表
    public static List<DressupTemplate> Lis(params System.Object[] keys)
    {
        // Lis builds one prefix string from its arguments and then scans the whole of msData. Its
        // cost therefore grows with the size of the table instead of using the dictionary's
        // hashing as Tem does. Calling Dic first makes sure the table is filled even when Lis is
        // the first member used.
        Dic();
        // s starts empty. With no arguments it stays empty, every key passes the StartsWith test
        // below, and Lis() returns the whole table.
        string s = string.Empty;
        // Each argument is turned into text with ToString and followed by ":", so Lis("Ring_02")
        // gives s = "Ring_02:" and Lis("Ring", 2) gives "Ring:2:". A null argument makes ToString
        // throw NullReferenceException before any matching happens. Integers are not zero-padded,
        // so 2 becomes "2", never "02".
        foreach (var item in keys) s += item.ToString() + ":";
        // A new list is made on every call, so a caller may add to, sort or clear it without
        // touching msData. The DressupTemplate objects inside it are still the shared stored
        // instances.
        List<DressupTemplate> data = new List<DressupTemplate>();
        // Results come in the dictionary's enumeration order. Dictionary<TKey,TValue> does not
        // document that order as insertion order, so a caller that depends on the order of rows in
        // Dic cannot take it from this loop.
        foreach (var item in msData)
        {
            // Appending ":" to the key as well makes the test compare whole segments. Tracing
            // Lis("Ring_1"): s is "Ring_1:", and "Ring_10:" fails because its seventh character is
            // '0', not ':'. Without the added colon, "Ring_10" would start with "Ring_1" and be
            // included. Since no stored key contains ":", the test passes only for the key equal
            // to a single argument, or for every key when s is empty.
            if ((item.Key.ToString() + ":").StartsWith(s))
            {
                // The stored instance itself is added, not a copy.
                data.Add(item.Value);
            }
        }
        // When nothing matches, the result is an empty list, never null. Examples are Lis("Ring"),
        // whose "Ring:" matches no "Ring_NN:", and any call with two or more arguments.
        return data;
    }

    //加载到内存
    protected static Dictionary<string, DressupTemplate> msData = new Dictionary<string, DressupTemplate>();
    /// <summary>
    /// msIsInit records whether Dic has already filled msData, the shared dictionary declared just
    /// above. The flag only ever changes from false to true, and nothing here resets it or clears
    /// msData. The table is therefore built once and then reused for the rest of the run.
    /// </summary>
    protected static bool msIsInit = false;
    /// <summary>
    /// Dic is the only code shown that adds rows to msData. It returns the live dictionary rather
    /// than a copy. A caller that adds, removes or replaces entries through the result changes what
    /// Tem and Lis return afterwards.
    /// </summary>
    public static Dictionary<string, DressupTemplate> Dic()
    {
        // The guard turns every call after the first into a plain return of msData. That is why
        // Tem and Lis can afford to call Dic on every lookup.
        if (!msIsInit)
        {
            // The flag is set before any row is added. If an Add below threw, for instance on a
            // repeated key, the flag would already be true. Later calls would then skip filling
            // and see only the rows added before the failure.
            msIsInit = true;
            // t is reused as a scratch reference, and each row gets its own new object before its
            // fields are set, so each key maps to a distinct instance. Setting fields on one
            // shared object instead would leave every key pointing at the values of the last row.
            DressupTemplate t=null;
            t = new DressupTemplate();
            // NailShape_ rows carry only a ResName of the form "CH_Nails_0/_NN", where NN equals
            // the key's own number, from 01 to 05. Unlike most paths in the table, these begin
            // with neither "Entities/" nor "Particles/". Code that expects one of those prefixes
            // has to allow for them.
            t.key = "NailShape_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Nails_0/_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            // Dictionary.Add throws ArgumentException when the key is already present; the indexer
            // would instead silently replace the earlier row. A copied-and-edited row that keeps
            // its old key therefore fails on the first use of the table rather than hiding another
            // row.
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailShape_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Nails_0/_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailShape_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Nails_0/_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailShape_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Nails_0/_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailShape_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Nails_0/_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // NailColor_ rows are shifted by one. NailColor_01 uses the unnumbered texture
            // CH_Nails_d. For N from 2 to 25, NailColor_N uses CH_Nails_d_ with N−1 as a two-digit
            // suffix, e.g. NailColor_11 maps to CH_Nails_d_10.
            t.key = "NailColor_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_12";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_14"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_13";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_15"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_14";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_16"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_15";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_17"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_16";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_18"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_17";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_19"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_18";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_20"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_19";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_21"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_20";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_22"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_21";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_23"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_22";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailColor_24"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_23";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Last NailColor_ row. Lis("NailColor_25") returns a one-item list holding this
            // object, while Lis("NailColor_26") returns an empty list and Tem("NailColor_26")
            // returns null.
            t.key = "NailColor_25"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_d_24";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // NailPaper_01 points at Clean_01. The first row of Eyeshadow_, Eyeline_, Blusher_,
            // Facepaint_, Lipcolor_ and Lipgloss_ uses the same texture path. These are separate
            // objects, so changing one row's ResName leaves the others as they are.
            t.key = "NailPaper_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // The remaining NailPaper_ rows are shifted by one like NailColor_. NailPaper_N uses
            // CH_Nails_papers_ with N−1, e.g. NailPaper_02 uses _01, ending with NailPaper_21 and
            // CH_Nails_papers_20.
            t.key = "NailPaper_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_12";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_14"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_13";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_15"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_14";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_16"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_15";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_17"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_16";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_18"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_17";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_19"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_18";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_20"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_19";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailPaper_21"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Nails_papers_20";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // NailDiamond_01 has an empty ResName and no effect, as does the first row of several
            // prefab categories below. Code using ResName has to treat "" as a stored value of its
            // own rather than as a path.
            t.key = "NailDiamond_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // NailDiamond_02 to _11 use CH_Diamond_ with the key number minus one, so
            // NailDiamond_11 maps to CH_Diamond_10. They all share the effect name
            // "gfx142_diamond01" and all leave EffectPoint empty.
            t.key = "NailDiamond_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_01";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_02";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_03";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_04";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_05";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_06";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_07";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_08";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_09";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "NailDiamond_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Diamond_10";t.EffectPoint = "";t.EffectName = "gfx142_diamond01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Ring_ rows follow the same layout: Ring_01 is empty, and Ring_N uses CH_Ring_ with
            // N−1, up to Ring_11 and CH_Ring_10.
            t.key = "Ring_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Ring_08 is the first ring row with an effect; rings 02 to 07 have none. From here
            // on, each ring's effect name carries the same number as its prefab, e.g. Ring_08 uses
            // CH_Ring_07 and gfx143_ring_07.
            t.key = "Ring_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_07";t.EffectPoint = "";t.EffectName = "gfx143_ring_07";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_08";t.EffectPoint = "";t.EffectName = "gfx143_ring_08";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_09";t.EffectPoint = "";t.EffectName = "gfx143_ring_09";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Ring_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Ring_10";t.EffectPoint = "";t.EffectName = "gfx143_ring_10";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Bracelet_01 is empty, and Bracelet_N for N from 2 to 11 uses CH_Bracelet_ with N−1.
            t.key = "Bracelet_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Unlike the rings, each bracelet from 02 to 11 has the same effect name,
            // gfx144_bracelet01. The effect alone therefore does not tell which bracelet a row
            // describes; only the key and ResName do.
            t.key = "Bracelet_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_01";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_02";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_03";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_04";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_05";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_06";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_07";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_08";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_09";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Bracelet_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Bracelet_10";t.EffectPoint = "";t.EffectName = "gfx144_bracelet01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Eyebrow_ is the first category here whose first row is a numbered-free texture of
            // its own rather than an empty string or Clean_01. For N from 2 to 13, Eyebrow_N uses
            // Eyebrow_ with N−1 and a "_d" suffix, e.g. Eyebrow_13 maps to Eyebrow_12_d.
            t.key = "Eyebrow_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyebrow_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_01_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_05_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_06_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_07_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_08_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_09_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_10_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_11_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyebrow_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyebrow_12_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Eyeshadow_01 uses Clean_01; the rest do not follow a plain shift. Eyeshadow_02 uses
            // Eyeshadow_08_d and Eyeshadow_09 uses Eyeshadow_01_d. Rows 03 to 08 and 10 to 11 use
            // the key number minus one.
            t.key = "Eyeshadow_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Because of that exchange, deriving a texture name from the key number gives the
            // wrong path for Eyeshadow_02 and Eyeshadow_09. Only a lookup through Tem or Lis
            // yields the path stored here.
            t.key = "Eyeshadow_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_08_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_05_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_06_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_07_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Here the exchanged texture comes back: Eyeshadow_09 uses number 01, while
            // Eyeshadow_08 just above uses 07. The following Eyeshadow_10 resumes the N−1 rule
            // with number 09.
            t.key = "Eyeshadow_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_01_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_09_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeshadow_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Eyeshadow_10_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Eyeline_01 uses Clean_01, and Eyeline_N uses eyeline_ with N−1 and "_d", up to
            // Eyeline_11 and eyeline_10_d. Unlike the other texture names here, these begin with a
            // lowercase letter, so the path has to be kept exactly as written.
            t.key = "Eyeline_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_01_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_05_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_06_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_07_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_08_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_09_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyeline_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/eyeline_10_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Eyelash_01 uses the base eyelash texture without a number. Eyelash_N for N from 2 to
            // 13 appends an underscore and N−1, so Eyelash_02 ends in _01 and Eyelash_13 ends in
            // _12.
            t.key = "Eyelash_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Eyelash_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/CH_Libby_eyelash_d_12";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Blusher_ follows the Clean_01-then-shift pattern: Blusher_N uses Blusher_ with N−1
            // and "_d", up to Blusher_11 and Blusher_10_d.
            t.key = "Blusher_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_01_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_05_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_06_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_07_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_08_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_09_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Blusher_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Blusher_10_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Facepaint_ uses the same pattern over a longer run, from Facepaint_02 with
            // Facepaint_01_d to Facepaint_16 with Facepaint_15_d.
            t.key = "Facepaint_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_01_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_05_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_06_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_07_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_08_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_09_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_10_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_11_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_12_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_14"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_13_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_15"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_14_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Facepaint_16"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Facepaint_15_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Lipcolor_ rows use the Lipstick_a_ texture family, but no single shift holds
            // throughout. Lipcolor_02 to _05 use numbers 01 to 04. Lipcolor_06 to _12 use the same
            // number as the key. Lipcolor_13 uses Lipstick_a_05.
            t.key = "Lipcolor_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // At Lipcolor_06 the numbering jumps from a_04 to a_06. a_05 is not skipped: it is the
            // texture of Lipcolor_13, the last row of this category.
            t.key = "Lipcolor_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipcolor_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_12";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Lipcolor_13 takes the texture left out between Lipcolor_05 and Lipcolor_06, so each
            // Lipstick_a_ number from 01 to 12 appears in exactly one Lipcolor_ row.
            t.key = "Lipcolor_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_a_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Lipgloss_ rows share the "Lipstick_" start with Lipcolor_ but use the Lipstick_NN_d
            // form, shifted by one. Lipgloss_02 maps to Lipstick_01_d and Lipgloss_13 to
            // Lipstick_12_d.
            t.key = "Lipgloss_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Clean_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_01_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_05_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_06_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_07_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_08_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_09_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_10_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_11_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Lipgloss_13"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/Character/Texture/Lipstick_12_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mask_01 is empty, and Mask_N for N from 2 to 11 uses CH_Mask_ with N−1.
            t.key = "Mask_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mask_09 is the only mask with an effect. It is also the only row outside the crown
            // and dress rows with an EffectPoint. Its effect name carries 09 while its prefab
            // carries 08.
            t.key = "Mask_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_08";t.EffectPoint = "Bip001_Head";t.EffectName = "gfx159_mask_09";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mask_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mask_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Necklace_ rows follow the usual prefab layout: Necklace_01 is empty, and Necklace_N
            // uses CH_Necklace_ with N−1 up to Necklace_12 and CH_Necklace_11. No necklace sets an
            // effect.
            t.key = "Necklace_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Necklace_12"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Necklace_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Maxiskirt_ has no empty first row, and its prefab numbers are reordered rather than
            // shifted. 01 uses CH_Dress_11, 03 uses 09, 10 uses 10, 11 uses 04, and 06 to 09 use
            // one less than the key. Each of CH_Dress_01 to CH_Dress_11 appears exactly once
            // across the eleven rows.
            t.key = "Maxiskirt_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Maxiskirt_02, _04 and _05 attach effects at "Bip001", named after their prefab
            // numbers 01, 02 and 03. For example, Maxiskirt_04 uses CH_Dress_02 with
            // gfx159_dress_02.
            t.key = "Maxiskirt_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_01";t.EffectPoint = "Bip001";t.EffectName = "gfx159_dress_01";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_02";t.EffectPoint = "Bip001";t.EffectName = "gfx159_dress_02";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_03";t.EffectPoint = "Bip001";t.EffectName = "gfx159_dress_03";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Maxiskirt_08 and _09 are the only rows with a WingName. In both, the wing number
            // equals the prefab number rather than the key number.
            t.key = "Maxiskirt_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "CH_Wing_07";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "CH_Wing_08";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Maxiskirt_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Dress_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Shoes_ rows also have no empty first row. Shoes_01 and Shoes_04 exchange prefabs,
            // using CH_Shoes_04 and CH_Shoes_01, while every other shoe row uses its own key
            // number.
            t.key = "Shoes_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Shoes_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Shoes_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // P012hair_ starts at _02, so Tem("P012hair_01") returns null. Rows 02 to 04 use
            // CH_Hair_09 to CH_Hair_11, numbers that follow the eight prefabs used by Fhair_01 to
            // Fhair_08 further down.
            t.key = "P012hair_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012hair_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012hair_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_11";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // P012crown_01 is empty, and P012crown_N uses CH_Crown_ with N−1. The HairCrown_ rows
            // below repeat these values index by index, but they are separate objects under
            // separate keys. A change to one set does not reach the other.
            t.key = "P012crown_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Crown rows 04 and 06 in both crown categories carry a head effect. They use
            // EffectPoint "Bip001_Head" and an effect name numbered like the prefab: CH_Crown_03
            // with gfx114_crown_03 here, CH_Crown_05 with gfx114_crown_05 in row 06.
            t.key = "P012crown_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_03";t.EffectPoint = "Bip001_Head";t.EffectName = "gfx114_crown_03";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_05";t.EffectPoint = "Bip001_Head";t.EffectName = "gfx114_crown_05";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "P012crown_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Fhair_N uses CH_Hair_ with the same number N and no shift, from 01 to 08.
            t.key = "Fhair_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Fhair_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Hair_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // HairColor_ rows have no ResName; their only data is the four-part LocationAdjust
            // string. The table stores these values as text, so any parsing or range checking is
            // left to the code that reads them.
            t.key = "HairColor_01"; t.Type = "";t.LocationAdjust = "255_42_21_147";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_02"; t.Type = "";t.LocationAdjust = "11_10_10_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_03"; t.Type = "";t.LocationAdjust = "93_31_1_176";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_04"; t.Type = "";t.LocationAdjust = "192_67_248_152";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_05"; t.Type = "";t.LocationAdjust = "24_156_249_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_06"; t.Type = "";t.LocationAdjust = "255_81_148_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_07"; t.Type = "";t.LocationAdjust = "255_208_54_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairColor_08"; t.Type = "";t.LocationAdjust = "233_233_233_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // HairPartco_N holds exactly the same LocationAdjust string as HairColor_N for N from
            // 01 to 08; for example, both _02 rows hold "11_10_10_255". They are still distinct
            // rows under distinct keys, so editing one leaves its counterpart unchanged.
            t.key = "HairPartco_01"; t.Type = "";t.LocationAdjust = "255_42_21_147";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_02"; t.Type = "";t.LocationAdjust = "11_10_10_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_03"; t.Type = "";t.LocationAdjust = "93_31_1_176";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_04"; t.Type = "";t.LocationAdjust = "192_67_248_152";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_05"; t.Type = "";t.LocationAdjust = "24_156_249_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_06"; t.Type = "";t.LocationAdjust = "255_81_148_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_07"; t.Type = "";t.LocationAdjust = "255_208_54_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairPartco_08"; t.Type = "";t.LocationAdjust = "233_233_233_255";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // HairCrown_ repeats P012crown_ row for row: the same empty first row, the same
            // CH_Crown_ prefab with N−1, and the same effects on rows 04 and 06.
            t.key = "HairCrown_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_03";t.EffectPoint = "Bip001_Head";t.EffectName = "gfx114_crown_03";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_05";t.EffectPoint = "Bip001_Head";t.EffectName = "gfx114_crown_05";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_09"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_08";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_10"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_09";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "HairCrown_11"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Crown_10";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mskin_ rows put two bare texture names in ResName, joined by '|', with no directory
            // prefix, so a reader must split on '|'. Mskin_01 pairs two names with consecutive
            // numbers. Mskin_02 and _03 pair a name with a "body" name of the same number, 04 and
            // 03 respectively.
            t.key = "Mskin_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Ayr_01_d|CH_Ayr_02_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mskin_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Ayr_04_d|CH_Ayr_body_04_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mskin_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "CH_Ayr_03_d|CH_Ayr_body_03_d";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mhair_N uses CH_Mhair_ with the same number N, from 01 to 07, with no empty row.
            t.key = "Mhair_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mhair_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mhair_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mhair_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mhair_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mhair_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mhair_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_Mhair_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mcravat_01 is empty, and Mcravat_N uses CH_MCravat_ with N−1. The prefab name has a
            // capital C where the key has a lowercase one. The dictionary's default string
            // comparer is ordinal and case-sensitive, so only the exact key spelling finds the
            // row.
            t.key = "Mcravat_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcravat_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCravat_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mshirt_N uses CH_MShirt_ with the same number N and has no empty row.
            t.key = "Mshirt_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshirt_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshirt_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshirt_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshirt_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshirt_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshirt_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShirt_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mcloth_01 is empty and keeps every IsShow flag false, and Mcloth_N for N from 2 to 8
            // uses CH_MCloth_ with N−1.
            t.key = "Mcloth_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mcloth_02 is the first row in the table with any flag true: both hands, belly and
            // pit are shown, but not the arm.
            t.key = "Mcloth_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = true;t.IsShowRightHand = true;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mcloth_03 is the only row with IsShowArm true, and so the only one with all five
            // flags true.
            t.key = "Mcloth_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = true;t.IsShowLeftHand = true;t.IsShowRightHand = true;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mcloth_04 through Mcloth_08 set only IsShowBelly and IsShowPit to true.
            t.key = "Mcloth_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcloth_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcloth_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcloth_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mcloth_08"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MCloth_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = true;t.IsShowPit = true;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mtrousers_N uses CH_MTrousers_ with the same number N, from 01 to 07, with no empty
            // row.
            t.key = "Mtrousers_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mtrousers_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mtrousers_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mtrousers_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mtrousers_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mtrousers_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mtrousers_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MTrousers_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Mshoes_N likewise uses CH_MShoes_ with the same number N, from 01 to 07.
            t.key = "Mshoes_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshoes_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshoes_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshoes_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshoes_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshoes_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Mshoes_07"; t.Type = "";t.LocationAdjust = "";t.ResName = "Entities/DressUp/Prefab/CH_MShoes_07";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Effect_ rows point under "Particles/p003_Dance/" rather than "Entities/". Effect_N
            // uses gfx113_hall0N with the same number, and none of these rows sets EffectName, so
            // the effect is named only through ResName.
            t.key = "Effect_01"; t.Type = "";t.LocationAdjust = "";t.ResName = "Particles/p003_Dance/gfx113_hall01";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Effect_02"; t.Type = "";t.LocationAdjust = "";t.ResName = "Particles/p003_Dance/gfx113_hall02";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Effect_03"; t.Type = "";t.LocationAdjust = "";t.ResName = "Particles/p003_Dance/gfx113_hall03";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Effect_04"; t.Type = "";t.LocationAdjust = "";t.ResName = "Particles/p003_Dance/gfx113_hall04";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            t.key = "Effect_05"; t.Type = "";t.LocationAdjust = "";t.ResName = "Particles/p003_Dance/gfx113_hall05";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
            t = new DressupTemplate();
            // Last row of the table. When no Add above has thrown, every row is in msData before
            // the first call to Dic returns.
            t.key = "Effect_06"; t.Type = "";t.LocationAdjust = "";t.ResName = "Particles/p003_Dance/gfx113_hall06";t.EffectPoint = "";t.EffectName = "";t.WingName = "";t.IsShowArm = false;t.IsShowLeftHand = false;t.IsShowRightHand = false;t.IsShowBelly = false;t.IsShowPit = false;
            msData.Add(t.key,t);
        }
        // Returned on every call, whether the table was just filled or the guard skipped filling;
        // the same dictionary object is handed out each time.
        return msData;
    }
    /// <summary>
    /// Tem joins its arguments with ":" into one key and does a single hashed lookup, returning the
    /// stored row or null. Unlike Lis, it needs at least one argument and never scans the table.
    /// Because stored keys contain no colon, a hit needs exactly one argument whose text equals the
    /// key.
    /// </summary>
    public static DressupTemplate Tem(params System.Object[] keys)
    {
        // Dic is called first so the lookup works even when Tem is the first member used.
        Dic();
        // keys[0] is read without a length check. Tem() with no arguments throws
        // IndexOutOfRangeException, and a null first argument throws NullReferenceException from
        // ToString.
        StringBuilder key = new StringBuilder(keys[0].ToString());
        // With a single argument the key is just its text; for example, Tem("Shoes_04") looks up
        // "Shoes_04" and returns the row that uses CH_Shoes_01.
        if (keys.Length > 1)
        {
            // Each later argument is appended after a ":", so Tem("Ring", "08") looks up
            // "Ring:08". Unlike Lis, no trailing colon is added, because this is an exact match
            // rather than a prefix test.
            for (int i = 1; i < keys.Length; i++)
            {
                // Numbers go through ToString without padding, so Tem("Ring", 8) builds "Ring:8",
                // not "Ring:08". A null argument after the first throws NullReferenceException
                // here.
                key.Append(":").Append(keys[i].ToString());
            }
        }
        DressupTemplate data;
        // TryGetValue uses the dictionary's default string comparer, which is ordinal and
        // case-sensitive, so "ring_08" does not find "Ring_08".
        if (msData.TryGetValue(key.ToString(), out data))
        {
            // The stored instance is returned, so changing its fields changes the table for every
            // later caller of Tem, Lis or Dic.
            return data;
        }
        // A missing key yields null rather than an exception, so callers must check the result
        // before reading its fields.
        return null;
    }
}
