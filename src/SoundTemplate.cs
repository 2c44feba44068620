/*
 * Holds a fixed table of sound entries, each built in code and kept in one static dictionary keyed
 * by a "group:id" string such as "general:001" or "libbyvo:003_02". Dic fills that dictionary on
 * its first call and returns it; Lis and Tem both call Dic first, so callers may use any of the
 * three without setting up the table. Tem joins its arguments with colons and looks up a single
 * entry, returning null on a miss. Lis joins its arguments into a prefix and returns every entry
 * whose key starts with that prefix on whole colon-separated segments.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One row of the sound table: a lookup key plus the settings stored for it. Instances are created
/// only inside Dic in the shown code, and the same instance is handed back by every Tem and Lis
/// call, so a caller that changes a field changes it for all later callers too.
/// </summary>
public class SoundTemplate
{
	/// <summary>
	/// Same string as the dictionary key the entry is stored under, always two parts joined by a
	/// colon, such as "general:003" or "011:005_2". The second part can carry an underscore suffix.
	/// Lis treats "003:002_1" as a separate segment from "003:002", because it compares whole
	/// colon-separated parts.
	/// </summary>
	public string key;
	/// <summary>
	/// Stored as given; this class never reads it. In the table every entry holds either
	/// "NoRepetitionRandom" or "Order", and the two entries with "Order" (libbyvo:008 and
	/// eyrevo:007) both list more than one name in Name.
	/// </summary>
	public string PlayMode;
	/// <summary>
	/// Comma-separated list of other keys in the same "group:id" form as the dictionary keys, or
	/// string.Empty when there are none. This class only stores it. Each piece of the list, once
	/// split on commas, can be passed to Tem as a single argument, since Tem uses keys[0] as the
	/// whole key when there is only one argument.
	/// </summary>
	public string MutexSoundID;
	/// <summary>
	/// A second comma-separated key list, kept separately from MutexSoundID. In many entries the
	/// two strings are identical and in others they differ, so a change to one is not mirrored in
	/// the other and both must be edited on purpose.
	/// </summary>
	public string MutexAndStopSoundID;
	/// <summary>
	/// Holds one name or several names joined by colons, such as "Libby_029:Libby_030". This class
	/// never splits it. The colon here is unrelated to the key separator that Lis and Tem build,
	/// because Name is never used as a lookup key.
	/// </summary>
	public string Name;
	/// <summary>
	/// Every entry uses 0 except general:014, which sets 0.5. The value is stored as given and not
	/// checked for sign or range.
	/// </summary>
	public float Delay;
	/// <summary>
	/// True only for the bgm entries, the 011:003 to 011:006 entries and the three 011:005_n
	/// copies. All other entries use false.
	/// </summary>
	public bool IsLoop;
	/// <summary>
	/// The table uses the values 1, 0.7, 0.6 and 0.5. Nothing here clamps the value, so an entry
	/// could be given a value outside 0 to 1 without error.
	/// </summary>
	public float Volume;

	#region 通用配置表方法
	/// <summary>
	/// Shared store behind Lis, Tem and Dic. It is static and protected, so subclasses use this
	/// same instance. Dic returns it directly rather than a copy, so any caller holding the result
	/// can add or remove entries for everyone.
	/// </summary>
	protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
	/// <summary>
	/// Guards the one-time fill inside Dic. Once it is true, Dic returns msData as it stands and
	/// never adds the table again.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// Returns every entry whose key starts with the colon-joined arguments, matched on whole
	/// segments. For example, Lis("general") returns all general:nnn entries, and Lis("003")
	/// returns 003:001 through 003:005 together with the 003:002_n and 003:003_n copies. A new list
	/// is built on each call, but it holds the shared entry instances. With no matches, the result
	/// is an empty list rather than null.
	/// </summary>
	public static List<SoundTemplate> Lis(params object[] keys)
	{
		// Called only to make sure the table is filled before the scan below; its return value is
		// ignored because msData is read directly.
		Dic();
		// Starts empty, so a call with no arguments leaves the prefix as "". Every key starts with
		// "", so Lis() returns the whole table.
		string key = string.Empty;
		// Each argument is turned into text with ToString. A null element throws
		// NullReferenceException at keys[i].ToString(), and a null array passed in place of the
		// params list throws at keys.Length.
		for (int i = 0; i < keys.Length; i++)
		{
			// Each part gets a trailing colon, so Lis("003", "002") builds "003:002:". Numbers are
			// not padded: Lis(3) builds "3:", which matches no key, because the keys in this table
			// are written as "003".
			key += keys[i].ToString() + ":";
		}
		// The result list is created before the scan so that a prefix with no matches still
		// returns an empty list.
		List<SoundTemplate> list = new List<SoundTemplate>();
		// The scan walks the whole dictionary on every call, so the cost grows with the table
		// size, not with the number of matches. The result order follows the dictionary's
		// enumeration order, which Dictionary does not promise to match insertion order.
		foreach (var kv in msData)
		{
			// A colon is added to each stored key before the test so that only whole segments
			// match. "general:001" becomes "general:001:", which starts with "general:" but not
			// with "gen:". Likewise, "003:002_1:" does not start with "003:002:", because the
			// character after "002" is "_" rather than ":". Lis("003", "002") therefore returns
			// only the 003:002 entry and not its _1, _2 or _3 copies.
			if ((kv.Key.ToString() + ":").StartsWith(key))
			{
				list.Add(kv.Value);
			}
		}
		// The list holds references into msData, not copies. Removing items from the list leaves
		// the table untouched, but changing a field on an item changes the stored entry.
		return list;
	}

	/// <summary>
	/// Fills msData on the first call and returns the same dictionary on every call. Each entry is
	/// built field by field and added under its own key field. Dictionary.Add throws
	/// ArgumentException when a key is already present, so every key written below must be unique
	/// across the whole method, not just within its group.
	/// </summary>
	public static Dictionary<string, SoundTemplate> Dic()
	{
		// Lis and Tem both call this method first, so this check runs on every lookup. Only the
		// first pass does the additions.
		if (!msIsInit)
		{
			// The flag is set before any Add, so even if an Add throws partway through, later
			// calls skip this block and keep whatever entries were added before the throw.
			msIsInit = true;
			// Each entry follows the same pattern: construct, set key, set the seven other fields,
			// then Add under its key. A field left unassigned would keep its default of null, 0 or
			// false, because the class declares no initial values.
			SoundTemplate _t_SoundTemplate0 = new SoundTemplate();
			// The group "000" is zero-padded text. Tem("000", "001") finds this entry, while
			// Tem(0, 1) builds "0:1" and returns null.
			_t_SoundTemplate0.key = "000:001";
			 _t_SoundTemplate0.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate0.MutexSoundID= string.Empty;
			 _t_SoundTemplate0.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate0.Name= "p000_bgm";
			 _t_SoundTemplate0.Delay= 0;
			 _t_SoundTemplate0.IsLoop= true;
			 _t_SoundTemplate0.Volume= 1;
			// The entry is added under its own key field, so the key used by Tem and the key field
			// read back from an entry always agree for entries added here.
			msData.Add(_t_SoundTemplate0.key, _t_SoundTemplate0);

			SoundTemplate _t_SoundTemplate1 = new SoundTemplate();
			// The general group is spread through the table in numbered order, from general:001 to
			// general:019. Lis("general") collects all of them wherever they were added.
			_t_SoundTemplate1.key = "general:001";
			 _t_SoundTemplate1.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate1.MutexSoundID= string.Empty;
			 _t_SoundTemplate1.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate1.Name= "salongame_bgm";
			 _t_SoundTemplate1.Delay= 0;
			 _t_SoundTemplate1.IsLoop= true;
			 _t_SoundTemplate1.Volume= 1;
			msData.Add(_t_SoundTemplate1.key, _t_SoundTemplate1);

			// The three bgm entries under 000:001, general:001 and general:002, together with
			// 003:001, are the looping entries with full volume.
			SoundTemplate _t_SoundTemplate2 = new SoundTemplate();
			_t_SoundTemplate2.key = "general:002";
			 _t_SoundTemplate2.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate2.MutexSoundID= string.Empty;
			 _t_SoundTemplate2.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate2.Name= "dategame_bgm";
			 _t_SoundTemplate2.Delay= 0;
			 _t_SoundTemplate2.IsLoop= true;
			 _t_SoundTemplate2.Volume= 1;
			msData.Add(_t_SoundTemplate2.key, _t_SoundTemplate2);

			SoundTemplate _t_SoundTemplate3 = new SoundTemplate();
			_t_SoundTemplate3.key = "003:001";
			 _t_SoundTemplate3.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate3.MutexSoundID= string.Empty;
			 _t_SoundTemplate3.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate3.Name= "dance_bgm";
			 _t_SoundTemplate3.Delay= 0;
			 _t_SoundTemplate3.IsLoop= true;
			 _t_SoundTemplate3.Volume= 1;
			msData.Add(_t_SoundTemplate3.key, _t_SoundTemplate3);

			SoundTemplate _t_SoundTemplate4 = new SoundTemplate();
			_t_SoundTemplate4.key = "general:003";
			 _t_SoundTemplate4.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate4.MutexSoundID= string.Empty;
			 _t_SoundTemplate4.MutexAndStopSoundID= string.Empty;
			 // From here the general entries are single names with IsLoop false. They differ
			 // mostly in Volume, so two names with the same settings still need separate keys.
			 _t_SoundTemplate4.Name= "common_click";
			 _t_SoundTemplate4.Delay= 0;
			 _t_SoundTemplate4.IsLoop= false;
			 _t_SoundTemplate4.Volume= 1;
			msData.Add(_t_SoundTemplate4.key, _t_SoundTemplate4);

			SoundTemplate _t_SoundTemplate5 = new SoundTemplate();
			_t_SoundTemplate5.key = "general:004";
			 _t_SoundTemplate5.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate5.MutexSoundID= string.Empty;
			 _t_SoundTemplate5.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate5.Name= "common_clickpro";
			 _t_SoundTemplate5.Delay= 0;
			 _t_SoundTemplate5.IsLoop= false;
			 // Volume 0.6 is set here and repeated on several later entries. Changing one entry
			 // does not affect the others, because each entry is built separately.
			 _t_SoundTemplate5.Volume= 0.6f;
			msData.Add(_t_SoundTemplate5.key, _t_SoundTemplate5);

			SoundTemplate _t_SoundTemplate6 = new SoundTemplate();
			_t_SoundTemplate6.key = "general:005";
			 _t_SoundTemplate6.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate6.MutexSoundID= string.Empty;
			 _t_SoundTemplate6.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate6.Name= "common_slice";
			 _t_SoundTemplate6.Delay= 0;
			 _t_SoundTemplate6.IsLoop= false;
			 _t_SoundTemplate6.Volume= 0.6f;
			msData.Add(_t_SoundTemplate6.key, _t_SoundTemplate6);

			SoundTemplate _t_SoundTemplate7 = new SoundTemplate();
			_t_SoundTemplate7.key = "general:006";
			 _t_SoundTemplate7.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate7.MutexSoundID= string.Empty;
			 _t_SoundTemplate7.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate7.Name= "common_clickgfx";
			 _t_SoundTemplate7.Delay= 0;
			 _t_SoundTemplate7.IsLoop= false;
			 _t_SoundTemplate7.Volume= 0.7f;
			msData.Add(_t_SoundTemplate7.key, _t_SoundTemplate7);

			SoundTemplate _t_SoundTemplate8 = new SoundTemplate();
			_t_SoundTemplate8.key = "general:007";
			 _t_SoundTemplate8.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate8.MutexSoundID= string.Empty;
			 _t_SoundTemplate8.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate8.Name= "common_clickdel";
			 _t_SoundTemplate8.Delay= 0;
			 _t_SoundTemplate8.IsLoop= false;
			 _t_SoundTemplate8.Volume= 0.7f;
			msData.Add(_t_SoundTemplate8.key, _t_SoundTemplate8);

			SoundTemplate _t_SoundTemplate9 = new SoundTemplate();
			_t_SoundTemplate9.key = "general:008";
			 _t_SoundTemplate9.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate9.MutexSoundID= string.Empty;
			 _t_SoundTemplate9.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate9.Name= "common_shot";
			 _t_SoundTemplate9.Delay= 0;
			 _t_SoundTemplate9.IsLoop= false;
			 _t_SoundTemplate9.Volume= 0.6f;
			msData.Add(_t_SoundTemplate9.key, _t_SoundTemplate9);

			SoundTemplate _t_SoundTemplate10 = new SoundTemplate();
			_t_SoundTemplate10.key = "general:009";
			 _t_SoundTemplate10.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate10.MutexSoundID= string.Empty;
			 _t_SoundTemplate10.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate10.Name= "common_down";
			 _t_SoundTemplate10.Delay= 0;
			 _t_SoundTemplate10.IsLoop= false;
			 _t_SoundTemplate10.Volume= 1;
			msData.Add(_t_SoundTemplate10.key, _t_SoundTemplate10);

			SoundTemplate _t_SoundTemplate11 = new SoundTemplate();
			_t_SoundTemplate11.key = "general:010";
			 _t_SoundTemplate11.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate11.MutexSoundID= string.Empty;
			 _t_SoundTemplate11.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate11.Name= "common_finish";
			 _t_SoundTemplate11.Delay= 0;
			 _t_SoundTemplate11.IsLoop= false;
			 _t_SoundTemplate11.Volume= 1;
			msData.Add(_t_SoundTemplate11.key, _t_SoundTemplate11);

			SoundTemplate _t_SoundTemplate12 = new SoundTemplate();
			_t_SoundTemplate12.key = "general:011";
			 _t_SoundTemplate12.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate12.MutexSoundID= string.Empty;
			 _t_SoundTemplate12.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate12.Name= "common_getfree";
			 _t_SoundTemplate12.Delay= 0;
			 _t_SoundTemplate12.IsLoop= false;
			 _t_SoundTemplate12.Volume= 0.5f;
			// 0.5 is the lowest volume in the table, used only here in general:011.
			msData.Add(_t_SoundTemplate12.key, _t_SoundTemplate12);

			SoundTemplate _t_SoundTemplate13 = new SoundTemplate();
			_t_SoundTemplate13.key = "general:012";
			 _t_SoundTemplate13.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate13.MutexSoundID= string.Empty;
			 _t_SoundTemplate13.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate13.Name= "common_popout";
			 _t_SoundTemplate13.Delay= 0;
			 _t_SoundTemplate13.IsLoop= false;
			 _t_SoundTemplate13.Volume= 0.7f;
			msData.Add(_t_SoundTemplate13.key, _t_SoundTemplate13);

			SoundTemplate _t_SoundTemplate14 = new SoundTemplate();
			_t_SoundTemplate14.key = "general:013";
			 _t_SoundTemplate14.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate14.MutexSoundID= string.Empty;
			 _t_SoundTemplate14.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate14.Name= "common_takeback";
			 _t_SoundTemplate14.Delay= 0;
			 _t_SoundTemplate14.IsLoop= false;
			 _t_SoundTemplate14.Volume= 1;
			msData.Add(_t_SoundTemplate14.key, _t_SoundTemplate14);

			SoundTemplate _t_SoundTemplate15 = new SoundTemplate();
			_t_SoundTemplate15.key = "general:014";
			 _t_SoundTemplate15.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate15.MutexSoundID= string.Empty;
			 _t_SoundTemplate15.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate15.Name= "common_flyin";
			 // The only entry with a non-zero delay. If a caller reads Delay for general:014 it
			 // gets 0.5, and for every other key it gets 0.
			 _t_SoundTemplate15.Delay= 0.5f;
			 _t_SoundTemplate15.IsLoop= false;
			 _t_SoundTemplate15.Volume= 1;
			msData.Add(_t_SoundTemplate15.key, _t_SoundTemplate15);

			SoundTemplate _t_SoundTemplate16 = new SoundTemplate();
			_t_SoundTemplate16.key = "general:015";
			 _t_SoundTemplate16.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate16.MutexSoundID= string.Empty;
			 _t_SoundTemplate16.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate16.Name= "common_exchlongest";
			 _t_SoundTemplate16.Delay= 0;
			 _t_SoundTemplate16.IsLoop= false;
			 _t_SoundTemplate16.Volume= 1;
			msData.Add(_t_SoundTemplate16.key, _t_SoundTemplate16);

			SoundTemplate _t_SoundTemplate17 = new SoundTemplate();
			_t_SoundTemplate17.key = "general:016";
			 _t_SoundTemplate17.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate17.MutexSoundID= string.Empty;
			 _t_SoundTemplate17.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate17.Name= "common_exchlong";
			 _t_SoundTemplate17.Delay= 0;
			 _t_SoundTemplate17.IsLoop= false;
			 _t_SoundTemplate17.Volume= 1;
			msData.Add(_t_SoundTemplate17.key, _t_SoundTemplate17);

			SoundTemplate _t_SoundTemplate18 = new SoundTemplate();
			_t_SoundTemplate18.key = "general:017";
			 _t_SoundTemplate18.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate18.MutexSoundID= string.Empty;
			 _t_SoundTemplate18.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate18.Name= "common_exchshort";
			 _t_SoundTemplate18.Delay= 0;
			 _t_SoundTemplate18.IsLoop= false;
			 _t_SoundTemplate18.Volume= 1;
			msData.Add(_t_SoundTemplate18.key, _t_SoundTemplate18);

			SoundTemplate _t_SoundTemplate19 = new SoundTemplate();
			_t_SoundTemplate19.key = "general:018";
			 _t_SoundTemplate19.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate19.MutexSoundID= string.Empty;
			 _t_SoundTemplate19.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate19.Name= "common_uimove";
			 _t_SoundTemplate19.Delay= 0;
			 _t_SoundTemplate19.IsLoop= false;
			 _t_SoundTemplate19.Volume= 1;
			msData.Add(_t_SoundTemplate19.key, _t_SoundTemplate19);

			SoundTemplate _t_SoundTemplate20 = new SoundTemplate();
			_t_SoundTemplate20.key = "general:019";
			 _t_SoundTemplate20.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate20.MutexSoundID= string.Empty;
			 _t_SoundTemplate20.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate20.Name= "day_click";
			 _t_SoundTemplate20.Delay= 0;
			 _t_SoundTemplate20.IsLoop= false;
			 _t_SoundTemplate20.Volume= 1;
			msData.Add(_t_SoundTemplate20.key, _t_SoundTemplate20);

			SoundTemplate _t_SoundTemplate21 = new SoundTemplate();
			// Group 000 continues here after the general entries. Lis("000") still returns 000:001
			// through 000:005, because matching depends on the key text and not on the order of
			// addition.
			_t_SoundTemplate21.key = "000:002";
			 _t_SoundTemplate21.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate21.MutexSoundID= string.Empty;
			 _t_SoundTemplate21.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate21.Name= "p000_clicksalon";
			 _t_SoundTemplate21.Delay= 0;
			 _t_SoundTemplate21.IsLoop= false;
			 _t_SoundTemplate21.Volume= 1;
			msData.Add(_t_SoundTemplate21.key, _t_SoundTemplate21);

			SoundTemplate _t_SoundTemplate22 = new SoundTemplate();
			_t_SoundTemplate22.key = "000:003";
			 _t_SoundTemplate22.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate22.MutexSoundID= string.Empty;
			 _t_SoundTemplate22.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate22.Name= "p000_clickplay";
			 _t_SoundTemplate22.Delay= 0;
			 _t_SoundTemplate22.IsLoop= false;
			 _t_SoundTemplate22.Volume= 1;
			msData.Add(_t_SoundTemplate22.key, _t_SoundTemplate22);

			SoundTemplate _t_SoundTemplate23 = new SoundTemplate();
			_t_SoundTemplate23.key = "000:004";
			 _t_SoundTemplate23.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate23.MutexSoundID= string.Empty;
			 _t_SoundTemplate23.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate23.Name= "p000_heartfly";
			 _t_SoundTemplate23.Delay= 0;
			 _t_SoundTemplate23.IsLoop= false;
			 _t_SoundTemplate23.Volume= 1;
			msData.Add(_t_SoundTemplate23.key, _t_SoundTemplate23);

			SoundTemplate _t_SoundTemplate24 = new SoundTemplate();
			_t_SoundTemplate24.key = "000:005";
			 _t_SoundTemplate24.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate24.MutexSoundID= string.Empty;
			 _t_SoundTemplate24.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate24.Name= "p000_heartfull";
			 _t_SoundTemplate24.Delay= 0;
			 _t_SoundTemplate24.IsLoop= false;
			 _t_SoundTemplate24.Volume= 1;
			msData.Add(_t_SoundTemplate24.key, _t_SoundTemplate24);

			SoundTemplate _t_SoundTemplate25 = new SoundTemplate();
			// The only 002 entry, so Lis("002") returns a list with exactly this one item.
			_t_SoundTemplate25.key = "002:001";
			 _t_SoundTemplate25.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate25.MutexSoundID= string.Empty;
			 _t_SoundTemplate25.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate25.Name= "p002_kissfly";
			 _t_SoundTemplate25.Delay= 0;
			 _t_SoundTemplate25.IsLoop= false;
			 _t_SoundTemplate25.Volume= 1;
			msData.Add(_t_SoundTemplate25.key, _t_SoundTemplate25);

			SoundTemplate _t_SoundTemplate26 = new SoundTemplate();
			// 003:002 has Volume 1, while the later 003:002_1 uses the same Name with Volume 0.6.
			// Tem("003", "002") returns this one, and Tem("003", "002_1") returns the quieter
			// copy.
			_t_SoundTemplate26.key = "003:002";
			 _t_SoundTemplate26.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate26.MutexSoundID= string.Empty;
			 _t_SoundTemplate26.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate26.Name= "p003_ready";
			 _t_SoundTemplate26.Delay= 0;
			 _t_SoundTemplate26.IsLoop= false;
			 _t_SoundTemplate26.Volume= 1;
			msData.Add(_t_SoundTemplate26.key, _t_SoundTemplate26);

			SoundTemplate _t_SoundTemplate27 = new SoundTemplate();
			_t_SoundTemplate27.key = "003:003";
			 _t_SoundTemplate27.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate27.MutexSoundID= string.Empty;
			 _t_SoundTemplate27.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate27.Name= "p003_fire";
			 _t_SoundTemplate27.Delay= 0;
			 _t_SoundTemplate27.IsLoop= false;
			 _t_SoundTemplate27.Volume= 1;
			msData.Add(_t_SoundTemplate27.key, _t_SoundTemplate27);

			SoundTemplate _t_SoundTemplate28 = new SoundTemplate();
			_t_SoundTemplate28.key = "003:004";
			 _t_SoundTemplate28.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate28.MutexSoundID= string.Empty;
			 _t_SoundTemplate28.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate28.Name= "p003_firespread";
			 _t_SoundTemplate28.Delay= 0;
			 _t_SoundTemplate28.IsLoop= false;
			 _t_SoundTemplate28.Volume= 1;
			msData.Add(_t_SoundTemplate28.key, _t_SoundTemplate28);

			SoundTemplate _t_SoundTemplate29 = new SoundTemplate();
			_t_SoundTemplate29.key = "003:005";
			 _t_SoundTemplate29.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate29.MutexSoundID= string.Empty;
			 _t_SoundTemplate29.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate29.Name= "p003_fireline";
			 _t_SoundTemplate29.Delay= 0;
			 _t_SoundTemplate29.IsLoop= false;
			 _t_SoundTemplate29.Volume= 1;
			msData.Add(_t_SoundTemplate29.key, _t_SoundTemplate29);

			SoundTemplate _t_SoundTemplate30 = new SoundTemplate();
			_t_SoundTemplate30.key = "011:001";
			 _t_SoundTemplate30.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate30.MutexSoundID= string.Empty;
			 _t_SoundTemplate30.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate30.Name= "p011_cut";
			 _t_SoundTemplate30.Delay= 0;
			 _t_SoundTemplate30.IsLoop= false;
			 _t_SoundTemplate30.Volume= 1;
			msData.Add(_t_SoundTemplate30.key, _t_SoundTemplate30);

			SoundTemplate _t_SoundTemplate31 = new SoundTemplate();
			_t_SoundTemplate31.key = "011:002";
			 _t_SoundTemplate31.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate31.MutexSoundID= string.Empty;
			 _t_SoundTemplate31.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate31.Name= "p011_extrusion";
			 _t_SoundTemplate31.Delay= 0;
			 _t_SoundTemplate31.IsLoop= false;
			 _t_SoundTemplate31.Volume= 1;
			msData.Add(_t_SoundTemplate31.key, _t_SoundTemplate31);

			SoundTemplate _t_SoundTemplate32 = new SoundTemplate();
			_t_SoundTemplate32.key = "011:003";
			 _t_SoundTemplate32.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate32.MutexSoundID= string.Empty;
			 _t_SoundTemplate32.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate32.Name= "p011_water";
			 _t_SoundTemplate32.Delay= 0;
			 // 011:003 through 011:006 set IsLoop true, unlike the other 011 entries added around
			 // them.
			 _t_SoundTemplate32.IsLoop= true;
			 _t_SoundTemplate32.Volume= 1;
			msData.Add(_t_SoundTemplate32.key, _t_SoundTemplate32);

			SoundTemplate _t_SoundTemplate33 = new SoundTemplate();
			_t_SoundTemplate33.key = "011:004";
			 _t_SoundTemplate33.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate33.MutexSoundID= string.Empty;
			 _t_SoundTemplate33.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate33.Name= "p011_dry";
			 _t_SoundTemplate33.Delay= 0;
			 _t_SoundTemplate33.IsLoop= true;
			 _t_SoundTemplate33.Volume= 1;
			msData.Add(_t_SoundTemplate33.key, _t_SoundTemplate33);

			SoundTemplate _t_SoundTemplate34 = new SoundTemplate();
			_t_SoundTemplate34.key = "011:005";
			 _t_SoundTemplate34.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate34.MutexSoundID= string.Empty;
			 _t_SoundTemplate34.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate34.Name= "p011_cur";
			 _t_SoundTemplate34.Delay= 0;
			 _t_SoundTemplate34.IsLoop= true;
			 _t_SoundTemplate34.Volume= 0.7f;
			msData.Add(_t_SoundTemplate34.key, _t_SoundTemplate34);

			SoundTemplate _t_SoundTemplate35 = new SoundTemplate();
			_t_SoundTemplate35.key = "011:006";
			 _t_SoundTemplate35.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate35.MutexSoundID= string.Empty;
			 _t_SoundTemplate35.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate35.Name= "p011_perming";
			 _t_SoundTemplate35.Delay= 0;
			 _t_SoundTemplate35.IsLoop= true;
			 _t_SoundTemplate35.Volume= 1;
			msData.Add(_t_SoundTemplate35.key, _t_SoundTemplate35);

			SoundTemplate _t_SoundTemplate36 = new SoundTemplate();
			// 011:008 is added before 011:007. The order of addition matters only for how Lis
			// enumerates results and has no effect on Tem.
			_t_SoundTemplate36.key = "011:008";
			 _t_SoundTemplate36.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate36.MutexSoundID= string.Empty;
			 _t_SoundTemplate36.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate36.Name= "p011_color";
			 _t_SoundTemplate36.Delay= 0;
			 _t_SoundTemplate36.IsLoop= false;
			 _t_SoundTemplate36.Volume= 1;
			msData.Add(_t_SoundTemplate36.key, _t_SoundTemplate36);

			SoundTemplate _t_SoundTemplate37 = new SoundTemplate();
			_t_SoundTemplate37.key = "011:007";
			 _t_SoundTemplate37.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate37.MutexSoundID= string.Empty;
			 _t_SoundTemplate37.MutexAndStopSoundID= string.Empty;
			 // The key is in group 011, but the Name is the same text as in 014:004 further down.
			 // Tem and Lis tell the two apart by key only; they never look at Name.
			 _t_SoundTemplate37.Name= "p014_smear";
			 _t_SoundTemplate37.Delay= 0;
			 _t_SoundTemplate37.IsLoop= false;
			 _t_SoundTemplate37.Volume= 1;
			msData.Add(_t_SoundTemplate37.key, _t_SoundTemplate37);

			SoundTemplate _t_SoundTemplate38 = new SoundTemplate();
			_t_SoundTemplate38.key = "013:001";
			 _t_SoundTemplate38.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate38.MutexSoundID= string.Empty;
			 _t_SoundTemplate38.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate38.Name= "p013_smearbig";
			 _t_SoundTemplate38.Delay= 0;
			 _t_SoundTemplate38.IsLoop= false;
			 _t_SoundTemplate38.Volume= 1;
			msData.Add(_t_SoundTemplate38.key, _t_SoundTemplate38);

			SoundTemplate _t_SoundTemplate39 = new SoundTemplate();
			_t_SoundTemplate39.key = "013:002";
			 _t_SoundTemplate39.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate39.MutexSoundID= string.Empty;
			 _t_SoundTemplate39.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate39.Name= "p013_smearsmall";
			 _t_SoundTemplate39.Delay= 0;
			 _t_SoundTemplate39.IsLoop= false;
			 _t_SoundTemplate39.Volume= 1;
			msData.Add(_t_SoundTemplate39.key, _t_SoundTemplate39);

			SoundTemplate _t_SoundTemplate40 = new SoundTemplate();
			_t_SoundTemplate40.key = "014:001";
			 _t_SoundTemplate40.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate40.MutexSoundID= string.Empty;
			 _t_SoundTemplate40.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate40.Name= "p014_scissorscut";
			 _t_SoundTemplate40.Delay= 0;
			 _t_SoundTemplate40.IsLoop= false;
			 _t_SoundTemplate40.Volume= 1;
			msData.Add(_t_SoundTemplate40.key, _t_SoundTemplate40);

			SoundTemplate _t_SoundTemplate41 = new SoundTemplate();
			_t_SoundTemplate41.key = "014:002";
			 _t_SoundTemplate41.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate41.MutexSoundID= string.Empty;
			 _t_SoundTemplate41.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate41.Name= "p014_buff";
			 _t_SoundTemplate41.Delay= 0;
			 _t_SoundTemplate41.IsLoop= false;
			 _t_SoundTemplate41.Volume= 1;
			msData.Add(_t_SoundTemplate41.key, _t_SoundTemplate41);

			SoundTemplate _t_SoundTemplate42 = new SoundTemplate();
			_t_SoundTemplate42.key = "014:003";
			 _t_SoundTemplate42.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate42.MutexSoundID= string.Empty;
			 _t_SoundTemplate42.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate42.Name= "p014_diamond";
			 _t_SoundTemplate42.Delay= 0;
			 _t_SoundTemplate42.IsLoop= false;
			 _t_SoundTemplate42.Volume= 1;
			msData.Add(_t_SoundTemplate42.key, _t_SoundTemplate42);

			SoundTemplate _t_SoundTemplate43 = new SoundTemplate();
			_t_SoundTemplate43.key = "014:004";
			 _t_SoundTemplate43.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate43.MutexSoundID= string.Empty;
			 _t_SoundTemplate43.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate43.Name= "p014_smear";
			 _t_SoundTemplate43.Delay= 0;
			 _t_SoundTemplate43.IsLoop= false;
			 _t_SoundTemplate43.Volume= 1;
			msData.Add(_t_SoundTemplate43.key, _t_SoundTemplate43);

			SoundTemplate _t_SoundTemplate44 = new SoundTemplate();
			_t_SoundTemplate44.key = "014:005";
			 _t_SoundTemplate44.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate44.MutexSoundID= string.Empty;
			 _t_SoundTemplate44.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate44.Name= "p014_bracelet";
			 _t_SoundTemplate44.Delay= 0;
			 _t_SoundTemplate44.IsLoop= false;
			 _t_SoundTemplate44.Volume= 1;
			msData.Add(_t_SoundTemplate44.key, _t_SoundTemplate44);

			SoundTemplate _t_SoundTemplate45 = new SoundTemplate();
			_t_SoundTemplate45.key = "015:001";
			 _t_SoundTemplate45.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate45.MutexSoundID= string.Empty;
			 _t_SoundTemplate45.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate45.Name= "p015_bubble";
			 _t_SoundTemplate45.Delay= 0;
			 _t_SoundTemplate45.IsLoop= false;
			 _t_SoundTemplate45.Volume= 1;
			msData.Add(_t_SoundTemplate45.key, _t_SoundTemplate45);

			SoundTemplate _t_SoundTemplate46 = new SoundTemplate();
			_t_SoundTemplate46.key = "015:002";
			 _t_SoundTemplate46.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate46.MutexSoundID= string.Empty;
			 _t_SoundTemplate46.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate46.Name= "p015_brush";
			 _t_SoundTemplate46.Delay= 0;
			 _t_SoundTemplate46.IsLoop= false;
			 _t_SoundTemplate46.Volume= 1;
			msData.Add(_t_SoundTemplate46.key, _t_SoundTemplate46);

			SoundTemplate _t_SoundTemplate47 = new SoundTemplate();
			_t_SoundTemplate47.key = "015:003";
			 _t_SoundTemplate47.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate47.MutexSoundID= string.Empty;
			 _t_SoundTemplate47.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate47.Name= "p015_cream";
			 _t_SoundTemplate47.Delay= 0;
			 _t_SoundTemplate47.IsLoop= false;
			 _t_SoundTemplate47.Volume= 1;
			msData.Add(_t_SoundTemplate47.key, _t_SoundTemplate47);

			SoundTemplate _t_SoundTemplate48 = new SoundTemplate();
			_t_SoundTemplate48.key = "015:004";
			 _t_SoundTemplate48.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate48.MutexSoundID= string.Empty;
			 _t_SoundTemplate48.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate48.Name= "p015_clean";
			 _t_SoundTemplate48.Delay= 0;
			 _t_SoundTemplate48.IsLoop= false;
			 _t_SoundTemplate48.Volume= 1;
			msData.Add(_t_SoundTemplate48.key, _t_SoundTemplate48);

			SoundTemplate _t_SoundTemplate49 = new SoundTemplate();
			_t_SoundTemplate49.key = "015:005";
			 _t_SoundTemplate49.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate49.MutexSoundID= string.Empty;
			 _t_SoundTemplate49.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate49.Name= "p015_waterplay";
			 _t_SoundTemplate49.Delay= 0;
			 _t_SoundTemplate49.IsLoop= false;
			 _t_SoundTemplate49.Volume= 1;
			msData.Add(_t_SoundTemplate49.key, _t_SoundTemplate49);

			SoundTemplate _t_SoundTemplate50 = new SoundTemplate();
			// 021:001_1 is added before 021:001 and is a distinct key. Lis("021", "001") returns
			// only 021:001, since "021:001_1:" does not start with "021:001:".
			_t_SoundTemplate50.key = "021:001_1";
			 _t_SoundTemplate50.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate50.MutexSoundID= string.Empty;
			 _t_SoundTemplate50.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate50.Name= "p021_bell_2";
			 _t_SoundTemplate50.Delay= 0;
			 _t_SoundTemplate50.IsLoop= false;
			 _t_SoundTemplate50.Volume= 1;
			msData.Add(_t_SoundTemplate50.key, _t_SoundTemplate50);

			SoundTemplate _t_SoundTemplate51 = new SoundTemplate();
			_t_SoundTemplate51.key = "021:001";
			 _t_SoundTemplate51.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate51.MutexSoundID= string.Empty;
			 _t_SoundTemplate51.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate51.Name= "p021_bell";
			 _t_SoundTemplate51.Delay= 0;
			 _t_SoundTemplate51.IsLoop= false;
			 _t_SoundTemplate51.Volume= 1;
			msData.Add(_t_SoundTemplate51.key, _t_SoundTemplate51);

			SoundTemplate _t_SoundTemplate52 = new SoundTemplate();
			_t_SoundTemplate52.key = "021:002";
			 _t_SoundTemplate52.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate52.MutexSoundID= string.Empty;
			 _t_SoundTemplate52.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate52.Name= "p021_downstairs";
			 _t_SoundTemplate52.Delay= 0;
			 _t_SoundTemplate52.IsLoop= false;
			 _t_SoundTemplate52.Volume= 1;
			msData.Add(_t_SoundTemplate52.key, _t_SoundTemplate52);

			SoundTemplate _t_SoundTemplate53 = new SoundTemplate();
			_t_SoundTemplate53.key = "021:003";
			 _t_SoundTemplate53.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate53.MutexSoundID= string.Empty;
			 _t_SoundTemplate53.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate53.Name= "p021_startgame";
			 _t_SoundTemplate53.Delay= 0;
			 _t_SoundTemplate53.IsLoop= false;
			 _t_SoundTemplate53.Volume= 1;
			msData.Add(_t_SoundTemplate53.key, _t_SoundTemplate53);

			SoundTemplate _t_SoundTemplate54 = new SoundTemplate();
			_t_SoundTemplate54.key = "022:001";
			 _t_SoundTemplate54.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate54.MutexSoundID= string.Empty;
			 _t_SoundTemplate54.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate54.Name= "p022_buyany";
			 _t_SoundTemplate54.Delay= 0;
			 _t_SoundTemplate54.IsLoop= false;
			 _t_SoundTemplate54.Volume= 1;
			msData.Add(_t_SoundTemplate54.key, _t_SoundTemplate54);

			SoundTemplate _t_SoundTemplate55 = new SoundTemplate();
			_t_SoundTemplate55.key = "022:002";
			 _t_SoundTemplate55.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate55.MutexSoundID= string.Empty;
			 _t_SoundTemplate55.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate55.Name= "p022_buyall";
			 _t_SoundTemplate55.Delay= 0;
			 _t_SoundTemplate55.IsLoop= false;
			 _t_SoundTemplate55.Volume= 1;
			msData.Add(_t_SoundTemplate55.key, _t_SoundTemplate55);

			SoundTemplate _t_SoundTemplate56 = new SoundTemplate();
			_t_SoundTemplate56.key = "023:001";
			 _t_SoundTemplate56.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate56.MutexSoundID= string.Empty;
			 _t_SoundTemplate56.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate56.Name= "p023_getgift";
			 _t_SoundTemplate56.Delay= 0;
			 _t_SoundTemplate56.IsLoop= false;
			 _t_SoundTemplate56.Volume= 1;
			msData.Add(_t_SoundTemplate56.key, _t_SoundTemplate56);

			SoundTemplate _t_SoundTemplate57 = new SoundTemplate();
			_t_SoundTemplate57.key = "libbyvo:001";
			 _t_SoundTemplate57.PlayMode= "NoRepetitionRandom";
			 // Here MutexSoundID and MutexAndStopSoundID hold the same four keys. Each one
			 // (libbyvo:021, eyrevo:001, libbyvo:001, libbyvo:019) is a key added in this method,
			 // and the list includes this entry's own key libbyvo:001.
			 _t_SoundTemplate57.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate57.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019";
			 // Seven names are held in one colon-joined string. The main:001 to main:007 entries
			 // further down each hold one of these same seven names on its own.
			 _t_SoundTemplate57.Name= "Libby_001:Libby_002:Libby_003:Libby_004:Libby_005:Libby_006:Libby_007";
			 _t_SoundTemplate57.Delay= 0;
			 _t_SoundTemplate57.IsLoop= false;
			 _t_SoundTemplate57.Volume= 1;
			msData.Add(_t_SoundTemplate57.key, _t_SoundTemplate57);

			SoundTemplate _t_SoundTemplate58 = new SoundTemplate();
			_t_SoundTemplate58.key = "libbyvo:002";
			 _t_SoundTemplate58.PlayMode= "NoRepetitionRandom";
			 // Refers to all five libbyvo:003_n keys. Each of those entries in turn lists
			 // libbyvo:002 among its own keys, so the references run both ways between this entry
			 // and that group.
			 _t_SoundTemplate58.MutexSoundID= "eyrevo:001,libbyvo:001,libbyvo:019,libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1";
			 _t_SoundTemplate58.MutexAndStopSoundID= "eyrevo:001,libbyvo:001,libbyvo:019,libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1";
			 _t_SoundTemplate58.Name= "Libby_010:Libby_011:Libby_012";
			 _t_SoundTemplate58.Delay= 0;
			 _t_SoundTemplate58.IsLoop= false;
			 _t_SoundTemplate58.Volume= 1;
			msData.Add(_t_SoundTemplate58.key, _t_SoundTemplate58);

			SoundTemplate _t_SoundTemplate59 = new SoundTemplate();
			_t_SoundTemplate59.key = "libbyvo:003_02";
			 _t_SoundTemplate59.PlayMode= "NoRepetitionRandom";
			 // libbyvo:003_02, _03, _04, _05 and libbyvo:003_1 all carry this same seven-key list.
			 // Each list includes the entry's own key as well as libbyvo:021 and libbyvo:002.
			 _t_SoundTemplate59.MutexSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate59.MutexAndStopSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate59.Name= "Libby_013";
			 _t_SoundTemplate59.Delay= 0;
			 _t_SoundTemplate59.IsLoop= false;
			 _t_SoundTemplate59.Volume= 1;
			msData.Add(_t_SoundTemplate59.key, _t_SoundTemplate59);

			SoundTemplate _t_SoundTemplate60 = new SoundTemplate();
			_t_SoundTemplate60.key = "libbyvo:003_03";
			 _t_SoundTemplate60.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate60.MutexSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate60.MutexAndStopSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate60.Name= "Libby_014";
			 _t_SoundTemplate60.Delay= 0;
			 _t_SoundTemplate60.IsLoop= false;
			 _t_SoundTemplate60.Volume= 1;
			msData.Add(_t_SoundTemplate60.key, _t_SoundTemplate60);

			SoundTemplate _t_SoundTemplate61 = new SoundTemplate();
			_t_SoundTemplate61.key = "libbyvo:003_04";
			 _t_SoundTemplate61.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate61.MutexSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate61.MutexAndStopSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate61.Name= "Libby_015";
			 _t_SoundTemplate61.Delay= 0;
			 _t_SoundTemplate61.IsLoop= false;
			 _t_SoundTemplate61.Volume= 1;
			msData.Add(_t_SoundTemplate61.key, _t_SoundTemplate61);

			SoundTemplate _t_SoundTemplate62 = new SoundTemplate();
			_t_SoundTemplate62.key = "libbyvo:003_05";
			 _t_SoundTemplate62.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate62.MutexSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate62.MutexAndStopSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate62.Name= "Libby_016";
			 _t_SoundTemplate62.Delay= 0;
			 _t_SoundTemplate62.IsLoop= false;
			 _t_SoundTemplate62.Volume= 1;
			msData.Add(_t_SoundTemplate62.key, _t_SoundTemplate62);

			SoundTemplate _t_SoundTemplate63 = new SoundTemplate();
			_t_SoundTemplate63.key = "libbyvo:003_1";
			 _t_SoundTemplate63.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate63.MutexSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 _t_SoundTemplate63.MutexAndStopSoundID= "libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:021,libbyvo:002";
			 // The Name is the same as in libbyvo:003_02, though the key differs. Tem("libbyvo",
			 // "003_1") and Tem("libbyvo", "003_02") return two separate entries that point at one
			 // name.
			 _t_SoundTemplate63.Name= "Libby_013";
			 _t_SoundTemplate63.Delay= 0;
			 _t_SoundTemplate63.IsLoop= false;
			 _t_SoundTemplate63.Volume= 1;
			msData.Add(_t_SoundTemplate63.key, _t_SoundTemplate63);

			SoundTemplate _t_SoundTemplate64 = new SoundTemplate();
			_t_SoundTemplate64.key = "libbyvo:004";
			 _t_SoundTemplate64.PlayMode= "NoRepetitionRandom";
			 // This 22-key list is reused verbatim across libbyvo:004, 022 to 026, 005, 006, 006_1
			 // and 007, and across eyrevo:003, 014 to 018, 004, 005, 019, 006 and 020. Every key
			 // in it is added in this method, and every one of those entries uses this exact
			 // string as its MutexAndStopSoundID. Editing one copy does not update the others.
			 _t_SoundTemplate64.MutexSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate64.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate64.Name= "Libby_017";
			 _t_SoundTemplate64.Delay= 0;
			 _t_SoundTemplate64.IsLoop= false;
			 _t_SoundTemplate64.Volume= 1;
			msData.Add(_t_SoundTemplate64.key, _t_SoundTemplate64);

			SoundTemplate _t_SoundTemplate65 = new SoundTemplate();
			_t_SoundTemplate65.key = "libbyvo:022";
			 _t_SoundTemplate65.PlayMode= "NoRepetitionRandom";
			 // From here, MutexSoundID is empty while MutexAndStopSoundID keeps the full shared
			 // list. Only libbyvo:004 and eyrevo:003 in this group fill both fields.
			 _t_SoundTemplate65.MutexSoundID= string.Empty;
			 _t_SoundTemplate65.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate65.Name= "Libby_053";
			 _t_SoundTemplate65.Delay= 0;
			 _t_SoundTemplate65.IsLoop= false;
			 _t_SoundTemplate65.Volume= 1;
			msData.Add(_t_SoundTemplate65.key, _t_SoundTemplate65);

			SoundTemplate _t_SoundTemplate66 = new SoundTemplate();
			_t_SoundTemplate66.key = "libbyvo:023";
			 _t_SoundTemplate66.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate66.MutexSoundID= string.Empty;
			 _t_SoundTemplate66.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate66.Name= "Libby_018";
			 _t_SoundTemplate66.Delay= 0;
			 _t_SoundTemplate66.IsLoop= false;
			 _t_SoundTemplate66.Volume= 1;
			msData.Add(_t_SoundTemplate66.key, _t_SoundTemplate66);

			SoundTemplate _t_SoundTemplate67 = new SoundTemplate();
			_t_SoundTemplate67.key = "libbyvo:024";
			 _t_SoundTemplate67.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate67.MutexSoundID= string.Empty;
			 _t_SoundTemplate67.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate67.Name= "Libby_019";
			 _t_SoundTemplate67.Delay= 0;
			 _t_SoundTemplate67.IsLoop= false;
			 _t_SoundTemplate67.Volume= 1;
			msData.Add(_t_SoundTemplate67.key, _t_SoundTemplate67);

			SoundTemplate _t_SoundTemplate68 = new SoundTemplate();
			_t_SoundTemplate68.key = "libbyvo:025";
			 _t_SoundTemplate68.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate68.MutexSoundID= string.Empty;
			 _t_SoundTemplate68.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate68.Name= "Libby_020";
			 _t_SoundTemplate68.Delay= 0;
			 _t_SoundTemplate68.IsLoop= false;
			 _t_SoundTemplate68.Volume= 1;
			msData.Add(_t_SoundTemplate68.key, _t_SoundTemplate68);

			SoundTemplate _t_SoundTemplate69 = new SoundTemplate();
			_t_SoundTemplate69.key = "libbyvo:026";
			 _t_SoundTemplate69.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate69.MutexSoundID= string.Empty;
			 _t_SoundTemplate69.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate69.Name= "Libby_021";
			 _t_SoundTemplate69.Delay= 0;
			 _t_SoundTemplate69.IsLoop= false;
			 _t_SoundTemplate69.Volume= 1;
			msData.Add(_t_SoundTemplate69.key, _t_SoundTemplate69);

			SoundTemplate _t_SoundTemplate70 = new SoundTemplate();
			_t_SoundTemplate70.key = "libbyvo:005";
			 _t_SoundTemplate70.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate70.MutexSoundID= string.Empty;
			 _t_SoundTemplate70.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate70.Name= "Libby_022";
			 _t_SoundTemplate70.Delay= 0;
			 _t_SoundTemplate70.IsLoop= false;
			 _t_SoundTemplate70.Volume= 1;
			msData.Add(_t_SoundTemplate70.key, _t_SoundTemplate70);

			SoundTemplate _t_SoundTemplate71 = new SoundTemplate();
			_t_SoundTemplate71.key = "libbyvo:006";
			 _t_SoundTemplate71.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate71.MutexSoundID= string.Empty;
			 _t_SoundTemplate71.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate71.Name= "Libby_023";
			 _t_SoundTemplate71.Delay= 0;
			 _t_SoundTemplate71.IsLoop= false;
			 _t_SoundTemplate71.Volume= 1;
			msData.Add(_t_SoundTemplate71.key, _t_SoundTemplate71);

			SoundTemplate _t_SoundTemplate72 = new SoundTemplate();
			_t_SoundTemplate72.key = "libbyvo:006_1";
			 _t_SoundTemplate72.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate72.MutexSoundID= string.Empty;
			 _t_SoundTemplate72.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate72.Name= "Libby_024";
			 _t_SoundTemplate72.Delay= 0;
			 _t_SoundTemplate72.IsLoop= false;
			 _t_SoundTemplate72.Volume= 1;
			msData.Add(_t_SoundTemplate72.key, _t_SoundTemplate72);

			SoundTemplate _t_SoundTemplate73 = new SoundTemplate();
			_t_SoundTemplate73.key = "libbyvo:007";
			 _t_SoundTemplate73.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate73.MutexSoundID= string.Empty;
			 _t_SoundTemplate73.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate73.Name= "Libby_053";
			 _t_SoundTemplate73.Delay= 0;
			 _t_SoundTemplate73.IsLoop= false;
			 _t_SoundTemplate73.Volume= 1;
			msData.Add(_t_SoundTemplate73.key, _t_SoundTemplate73);

			SoundTemplate _t_SoundTemplate74 = new SoundTemplate();
			_t_SoundTemplate74.key = "libbyvo:008";
			 // Uses "Order" where almost every other entry uses "NoRepetitionRandom". This class
			 // keeps the string as given.
			 _t_SoundTemplate74.PlayMode= "Order";
			 _t_SoundTemplate74.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,libbyvo:008,eyrevo:007";
			 // The two lists differ here: the stop list has only three keys, while MutexSoundID
			 // also names libbyvo:019, libbyvo:008 and eyrevo:007.
			 _t_SoundTemplate74.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:021";
			 _t_SoundTemplate74.Name= "Libby_027:Libby_028";
			 _t_SoundTemplate74.Delay= 0;
			 _t_SoundTemplate74.IsLoop= false;
			 _t_SoundTemplate74.Volume= 1;
			msData.Add(_t_SoundTemplate74.key, _t_SoundTemplate74);

			SoundTemplate _t_SoundTemplate75 = new SoundTemplate();
			_t_SoundTemplate75.key = "libbyvo:009";
			 _t_SoundTemplate75.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate75.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate75.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate75.Name= "Libby_029:Libby_030";
			 _t_SoundTemplate75.Delay= 0;
			 _t_SoundTemplate75.IsLoop= false;
			 _t_SoundTemplate75.Volume= 1;
			msData.Add(_t_SoundTemplate75.key, _t_SoundTemplate75);

			SoundTemplate _t_SoundTemplate76 = new SoundTemplate();
			_t_SoundTemplate76.key = "libbyvo:010";
			 _t_SoundTemplate76.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate76.MutexSoundID= "libbyvo:021,libbyvo:014,libbyvo:015,eyrevo:001,libbyvo:001,libbyvo:019,hair:002,hair:003,hair:001";
			 // The stop list adds libbyvo:020, which MutexSoundID does not contain. It also names
			 // the three hair keys, which are added further down and are present by the time Dic
			 // returns.
			 _t_SoundTemplate76.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:021,libbyvo:014,libbyvo:015,libbyvo:019,hair:002,hair:003,hair:001";
			 _t_SoundTemplate76.Name= "Libby_031:Libby_032";
			 _t_SoundTemplate76.Delay= 0;
			 _t_SoundTemplate76.IsLoop= false;
			 _t_SoundTemplate76.Volume= 1;
			msData.Add(_t_SoundTemplate76.key, _t_SoundTemplate76);

			SoundTemplate _t_SoundTemplate77 = new SoundTemplate();
			_t_SoundTemplate77.key = "libbyvo:011";
			 _t_SoundTemplate77.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate77.MutexSoundID= "libbyvo:021,libbyvo:014,libbyvo:015,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate77.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:021,libbyvo:014,libbyvo:015,libbyvo:019";
			 _t_SoundTemplate77.Name= "Libby_033:Libby_034";
			 _t_SoundTemplate77.Delay= 0;
			 _t_SoundTemplate77.IsLoop= false;
			 _t_SoundTemplate77.Volume= 1;
			msData.Add(_t_SoundTemplate77.key, _t_SoundTemplate77);

			SoundTemplate _t_SoundTemplate78 = new SoundTemplate();
			_t_SoundTemplate78.key = "libbyvo:012";
			 _t_SoundTemplate78.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate78.MutexSoundID= "libbyvo:021,libbyvo:014,libbyvo:015,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate78.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:021,libbyvo:014,libbyvo:015,libbyvo:019";
			 _t_SoundTemplate78.Name= "Libby_035:Libby_036";
			 _t_SoundTemplate78.Delay= 0;
			 _t_SoundTemplate78.IsLoop= false;
			 _t_SoundTemplate78.Volume= 1;
			msData.Add(_t_SoundTemplate78.key, _t_SoundTemplate78);

			SoundTemplate _t_SoundTemplate79 = new SoundTemplate();
			_t_SoundTemplate79.key = "libbyvo:013";
			 _t_SoundTemplate79.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate79.MutexSoundID= "libbyvo:021,libbyvo:014,libbyvo:015,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate79.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:021,libbyvo:014,libbyvo:015,libbyvo:019";
			 _t_SoundTemplate79.Name= "Libby_037:Libby_038";
			 _t_SoundTemplate79.Delay= 0;
			 _t_SoundTemplate79.IsLoop= false;
			 _t_SoundTemplate79.Volume= 1;
			msData.Add(_t_SoundTemplate79.key, _t_SoundTemplate79);

			SoundTemplate _t_SoundTemplate80 = new SoundTemplate();
			_t_SoundTemplate80.key = "libbyvo:014";
			 _t_SoundTemplate80.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate80.MutexSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021,libbyvo:019,hair:002,hair:003,hair:001,libbyvo:011,libbyvo:012";
			 // The stop list equals MutexSoundID with libbyvo:010 and libbyvo:013 added at the
			 // end. Each of the keys in both lists is a key in this table.
			 _t_SoundTemplate80.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021,libbyvo:019,hair:002,hair:003,hair:001,libbyvo:011,libbyvo:012,libbyvo:010,libbyvo:013";
			 _t_SoundTemplate80.Name= "Libby_039:Libby_040:Libby_041:Libby_042:Libby_043:Libby_044";
			 _t_SoundTemplate80.Delay= 0;
			 _t_SoundTemplate80.IsLoop= false;
			 _t_SoundTemplate80.Volume= 1;
			msData.Add(_t_SoundTemplate80.key, _t_SoundTemplate80);

			SoundTemplate _t_SoundTemplate81 = new SoundTemplate();
			_t_SoundTemplate81.key = "libbyvo:015";
			 _t_SoundTemplate81.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate81.MutexSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021,hair:002,hair:003,hair:001,libbyvo:011,libbyvo:012,libbyvo:010,libbyvo:013";
			 _t_SoundTemplate81.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021,hair:002,hair:003,hair:001,libbyvo:011,libbyvo:012,libbyvo:010,libbyvo:013";
			 _t_SoundTemplate81.Name= "Libby_045:Libby_046:Libby_047:Libby_048:Libby_049:Libby_050:Libby_051:Libby_052:Libby_053:Libby_054";
			 _t_SoundTemplate81.Delay= 0;
			 _t_SoundTemplate81.IsLoop= false;
			 _t_SoundTemplate81.Volume= 1;
			msData.Add(_t_SoundTemplate81.key, _t_SoundTemplate81);

			SoundTemplate _t_SoundTemplate82 = new SoundTemplate();
			_t_SoundTemplate82.key = "libbyvo:016";
			 _t_SoundTemplate82.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate82.MutexSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate82.MutexAndStopSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate82.Name= "Libby_060";
			 _t_SoundTemplate82.Delay= 0;
			 _t_SoundTemplate82.IsLoop= false;
			 _t_SoundTemplate82.Volume= 1;
			msData.Add(_t_SoundTemplate82.key, _t_SoundTemplate82);

			SoundTemplate _t_SoundTemplate83 = new SoundTemplate();
			_t_SoundTemplate83.key = "libbyvo:017";
			 _t_SoundTemplate83.PlayMode= "NoRepetitionRandom";
			 // This list refers to the main:001 to main:007 entries added near the end of the
			 // table. Those entries are added in the same Dic pass, so a lookup of any listed key
			 // after Dic returns will find them.
			 _t_SoundTemplate83.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007,hair:002,hair:003,hair:001";
			 _t_SoundTemplate83.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007,hair:002,hair:003,hair:001";
			 _t_SoundTemplate83.Name= "Libby_061:Libby_062";
			 _t_SoundTemplate83.Delay= 0;
			 _t_SoundTemplate83.IsLoop= false;
			 _t_SoundTemplate83.Volume= 1;
			msData.Add(_t_SoundTemplate83.key, _t_SoundTemplate83);

			SoundTemplate _t_SoundTemplate84 = new SoundTemplate();
			_t_SoundTemplate84.key = "libbyvo:018";
			 _t_SoundTemplate84.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate84.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007,hair:002,hair:003,hair:001";
			 _t_SoundTemplate84.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007,hair:002,hair:003,hair:001";
			 _t_SoundTemplate84.Name= "Libby_063:Libby_064";
			 _t_SoundTemplate84.Delay= 0;
			 _t_SoundTemplate84.IsLoop= false;
			 _t_SoundTemplate84.Volume= 1;
			msData.Add(_t_SoundTemplate84.key, _t_SoundTemplate84);

			SoundTemplate _t_SoundTemplate85 = new SoundTemplate();
			_t_SoundTemplate85.key = "libbyvo:019";
			 _t_SoundTemplate85.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate85.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate85.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate85.Name= "Libby_065";
			 _t_SoundTemplate85.Delay= 0;
			 _t_SoundTemplate85.IsLoop= false;
			 _t_SoundTemplate85.Volume= 1;
			msData.Add(_t_SoundTemplate85.key, _t_SoundTemplate85);

			SoundTemplate _t_SoundTemplate86 = new SoundTemplate();
			_t_SoundTemplate86.key = "libbyvo:020";
			 _t_SoundTemplate86.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate86.MutexSoundID= "libbyvo:014,libbyvo:021,libbyvo:015,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate86.MutexAndStopSoundID= "libbyvo:021,libbyvo:015,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate86.Name= "Libby_066";
			 _t_SoundTemplate86.Delay= 0;
			 _t_SoundTemplate86.IsLoop= false;
			 _t_SoundTemplate86.Volume= 1;
			msData.Add(_t_SoundTemplate86.key, _t_SoundTemplate86);

			SoundTemplate _t_SoundTemplate87 = new SoundTemplate();
			_t_SoundTemplate87.key = "libbyvo:021";
			 _t_SoundTemplate87.PlayMode= "NoRepetitionRandom";
			 // The longest list in the table, naming keys across the libbyvo, eyrevo, hair and
			 // main groups. MutexAndStopSoundID is left empty, so the two fields differ completely
			 // here.
			 _t_SoundTemplate87.MutexSoundID= "libbyvo:001,libbyvo:002,libbyvo:003_02,libbyvo:003_03,libbyvo:003_04,libbyvo:003_05,libbyvo:003_1,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007,libbyvo:008,libbyvo:009,libbyvo:010,libbyvo:011,libbyvo:012,libbyvo:013,libbyvo:014,libbyvo:015,libbyvo:016,libbyvo:017,libbyvo:018,libbyvo:019,libbyvo:020,eyrevo:001,eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,eyrevo:007,eyrevo:008,eyrevo:009,eyrevo:010,eyrevo:011,eyrevo:012,eyrevo:013,eyrevo:022,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,hair:001,hair:002,hair:003,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate87.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate87.Name= "Libby_067";
			 _t_SoundTemplate87.Delay= 0;
			 _t_SoundTemplate87.IsLoop= false;
			 _t_SoundTemplate87.Volume= 1;
			msData.Add(_t_SoundTemplate87.key, _t_SoundTemplate87);

			SoundTemplate _t_SoundTemplate88 = new SoundTemplate();
			// The asidevo entries use a short two-key list in both fields. asidevo:004 and
			// asidevo:005 below leave both fields empty.
			_t_SoundTemplate88.key = "asidevo:001";
			 _t_SoundTemplate88.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate88.MutexSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate88.MutexAndStopSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate88.Name= "Aside_001";
			 _t_SoundTemplate88.Delay= 0;
			 _t_SoundTemplate88.IsLoop= false;
			 _t_SoundTemplate88.Volume= 1;
			msData.Add(_t_SoundTemplate88.key, _t_SoundTemplate88);

			SoundTemplate _t_SoundTemplate89 = new SoundTemplate();
			_t_SoundTemplate89.key = "asidevo:002";
			 _t_SoundTemplate89.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate89.MutexSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate89.MutexAndStopSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate89.Name= "Aside_002";
			 _t_SoundTemplate89.Delay= 0;
			 _t_SoundTemplate89.IsLoop= false;
			 _t_SoundTemplate89.Volume= 1;
			msData.Add(_t_SoundTemplate89.key, _t_SoundTemplate89);

			SoundTemplate _t_SoundTemplate90 = new SoundTemplate();
			_t_SoundTemplate90.key = "asidevo:003";
			 _t_SoundTemplate90.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate90.MutexSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate90.MutexAndStopSoundID= "eyrevo:001,libbyvo:001";
			 _t_SoundTemplate90.Name= "Aside_003";
			 _t_SoundTemplate90.Delay= 0;
			 _t_SoundTemplate90.IsLoop= false;
			 _t_SoundTemplate90.Volume= 1;
			msData.Add(_t_SoundTemplate90.key, _t_SoundTemplate90);

			SoundTemplate _t_SoundTemplate91 = new SoundTemplate();
			_t_SoundTemplate91.key = "asidevo:004";
			 _t_SoundTemplate91.PlayMode= "NoRepetitionRandom";
			 // Both key lists are empty strings rather than null, so reading them gives "" and
			 // never throws.
			 _t_SoundTemplate91.MutexSoundID= string.Empty;
			 _t_SoundTemplate91.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate91.Name= "Aside_004";
			 _t_SoundTemplate91.Delay= 0;
			 _t_SoundTemplate91.IsLoop= false;
			 _t_SoundTemplate91.Volume= 1;
			msData.Add(_t_SoundTemplate91.key, _t_SoundTemplate91);

			SoundTemplate _t_SoundTemplate92 = new SoundTemplate();
			_t_SoundTemplate92.key = "asidevo:005";
			 _t_SoundTemplate92.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate92.MutexSoundID= string.Empty;
			 _t_SoundTemplate92.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate92.Name= "Aside_005";
			 _t_SoundTemplate92.Delay= 0;
			 _t_SoundTemplate92.IsLoop= false;
			 _t_SoundTemplate92.Volume= 1;
			msData.Add(_t_SoundTemplate92.key, _t_SoundTemplate92);

			SoundTemplate _t_SoundTemplate93 = new SoundTemplate();
			// Mirrors libbyvo:001: seven colon-joined names and the same four-key list in both
			// fields, including its own key eyrevo:001.
			_t_SoundTemplate93.key = "eyrevo:001";
			 _t_SoundTemplate93.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate93.MutexSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate93.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate93.Name= "Eyre_001:Eyre_002:Eyre_003:Eyre_004:Eyre_005:Eyre_006:Eyre_007";
			 _t_SoundTemplate93.Delay= 0;
			 _t_SoundTemplate93.IsLoop= false;
			 _t_SoundTemplate93.Volume= 1;
			msData.Add(_t_SoundTemplate93.key, _t_SoundTemplate93);

			SoundTemplate _t_SoundTemplate94 = new SoundTemplate();
			_t_SoundTemplate94.key = "eyrevo:002_01";
			 _t_SoundTemplate94.PlayMode= "NoRepetitionRandom";
			 // eyrevo:002_01 to eyrevo:002_04 each carry this five-key list, naming all four of
			 // them plus libbyvo:021.
			 _t_SoundTemplate94.MutexSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate94.MutexAndStopSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate94.Name= "Eyre_010";
			 _t_SoundTemplate94.Delay= 0;
			 _t_SoundTemplate94.IsLoop= false;
			 _t_SoundTemplate94.Volume= 1;
			msData.Add(_t_SoundTemplate94.key, _t_SoundTemplate94);

			SoundTemplate _t_SoundTemplate95 = new SoundTemplate();
			_t_SoundTemplate95.key = "eyrevo:002_02";
			 _t_SoundTemplate95.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate95.MutexSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate95.MutexAndStopSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate95.Name= "Eyre_011";
			 _t_SoundTemplate95.Delay= 0;
			 _t_SoundTemplate95.IsLoop= false;
			 _t_SoundTemplate95.Volume= 1;
			msData.Add(_t_SoundTemplate95.key, _t_SoundTemplate95);

			SoundTemplate _t_SoundTemplate96 = new SoundTemplate();
			_t_SoundTemplate96.key = "eyrevo:002_03";
			 _t_SoundTemplate96.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate96.MutexSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate96.MutexAndStopSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate96.Name= "Eyre_012";
			 _t_SoundTemplate96.Delay= 0;
			 _t_SoundTemplate96.IsLoop= false;
			 _t_SoundTemplate96.Volume= 1;
			msData.Add(_t_SoundTemplate96.key, _t_SoundTemplate96);

			SoundTemplate _t_SoundTemplate97 = new SoundTemplate();
			_t_SoundTemplate97.key = "eyrevo:002_04";
			 _t_SoundTemplate97.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate97.MutexSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate97.MutexAndStopSoundID= "eyrevo:002_01,eyrevo:002_02,eyrevo:002_03,eyrevo:002_04,libbyvo:021";
			 _t_SoundTemplate97.Name= "Eyre_013";
			 _t_SoundTemplate97.Delay= 0;
			 _t_SoundTemplate97.IsLoop= false;
			 _t_SoundTemplate97.Volume= 1;
			msData.Add(_t_SoundTemplate97.key, _t_SoundTemplate97);

			SoundTemplate _t_SoundTemplate98 = new SoundTemplate();
			_t_SoundTemplate98.key = "eyrevo:003";
			 _t_SoundTemplate98.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate98.MutexSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate98.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate98.Name= "Eyre_014";
			 _t_SoundTemplate98.Delay= 0;
			 _t_SoundTemplate98.IsLoop= false;
			 _t_SoundTemplate98.Volume= 1;
			msData.Add(_t_SoundTemplate98.key, _t_SoundTemplate98);

			SoundTemplate _t_SoundTemplate99 = new SoundTemplate();
			_t_SoundTemplate99.key = "eyrevo:014";
			 _t_SoundTemplate99.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate99.MutexSoundID= string.Empty;
			 _t_SoundTemplate99.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 // This entry holds the same name as eyrevo:002_03 but sits in the shared 22-key group
			 // used for stopping. Lookup by key keeps the two apart.
			 _t_SoundTemplate99.Name= "Eyre_012";
			 _t_SoundTemplate99.Delay= 0;
			 _t_SoundTemplate99.IsLoop= false;
			 _t_SoundTemplate99.Volume= 1;
			msData.Add(_t_SoundTemplate99.key, _t_SoundTemplate99);

			SoundTemplate _t_SoundTemplate100 = new SoundTemplate();
			_t_SoundTemplate100.key = "eyrevo:015";
			 _t_SoundTemplate100.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate100.MutexSoundID= string.Empty;
			 _t_SoundTemplate100.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate100.Name= "Eyre_015";
			 _t_SoundTemplate100.Delay= 0;
			 _t_SoundTemplate100.IsLoop= false;
			 _t_SoundTemplate100.Volume= 1;
			msData.Add(_t_SoundTemplate100.key, _t_SoundTemplate100);

			SoundTemplate _t_SoundTemplate101 = new SoundTemplate();
			_t_SoundTemplate101.key = "eyrevo:016";
			 _t_SoundTemplate101.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate101.MutexSoundID= string.Empty;
			 _t_SoundTemplate101.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate101.Name= "Eyre_016";
			 _t_SoundTemplate101.Delay= 0;
			 _t_SoundTemplate101.IsLoop= false;
			 _t_SoundTemplate101.Volume= 1;
			msData.Add(_t_SoundTemplate101.key, _t_SoundTemplate101);

			SoundTemplate _t_SoundTemplate102 = new SoundTemplate();
			_t_SoundTemplate102.key = "eyrevo:017";
			 _t_SoundTemplate102.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate102.MutexSoundID= string.Empty;
			 _t_SoundTemplate102.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate102.Name= "Eyre_017";
			 _t_SoundTemplate102.Delay= 0;
			 _t_SoundTemplate102.IsLoop= false;
			 _t_SoundTemplate102.Volume= 1;
			msData.Add(_t_SoundTemplate102.key, _t_SoundTemplate102);

			SoundTemplate _t_SoundTemplate103 = new SoundTemplate();
			_t_SoundTemplate103.key = "eyrevo:018";
			 _t_SoundTemplate103.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate103.MutexSoundID= string.Empty;
			 _t_SoundTemplate103.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate103.Name= "Eyre_018";
			 _t_SoundTemplate103.Delay= 0;
			 _t_SoundTemplate103.IsLoop= false;
			 _t_SoundTemplate103.Volume= 1;
			msData.Add(_t_SoundTemplate103.key, _t_SoundTemplate103);

			SoundTemplate _t_SoundTemplate104 = new SoundTemplate();
			_t_SoundTemplate104.key = "eyrevo:004";
			 _t_SoundTemplate104.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate104.MutexSoundID= string.Empty;
			 _t_SoundTemplate104.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate104.Name= "Eyre_019";
			 _t_SoundTemplate104.Delay= 0;
			 _t_SoundTemplate104.IsLoop= false;
			 _t_SoundTemplate104.Volume= 1;
			msData.Add(_t_SoundTemplate104.key, _t_SoundTemplate104);

			SoundTemplate _t_SoundTemplate105 = new SoundTemplate();
			_t_SoundTemplate105.key = "eyrevo:005";
			 _t_SoundTemplate105.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate105.MutexSoundID= string.Empty;
			 _t_SoundTemplate105.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate105.Name= "Eyre_020";
			 _t_SoundTemplate105.Delay= 0;
			 _t_SoundTemplate105.IsLoop= false;
			 _t_SoundTemplate105.Volume= 1;
			msData.Add(_t_SoundTemplate105.key, _t_SoundTemplate105);

			SoundTemplate _t_SoundTemplate106 = new SoundTemplate();
			_t_SoundTemplate106.key = "eyrevo:019";
			 _t_SoundTemplate106.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate106.MutexSoundID= string.Empty;
			 _t_SoundTemplate106.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate106.Name= "Eyre_021";
			 _t_SoundTemplate106.Delay= 0;
			 _t_SoundTemplate106.IsLoop= false;
			 _t_SoundTemplate106.Volume= 1;
			msData.Add(_t_SoundTemplate106.key, _t_SoundTemplate106);

			SoundTemplate _t_SoundTemplate107 = new SoundTemplate();
			_t_SoundTemplate107.key = "eyrevo:006";
			 _t_SoundTemplate107.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate107.MutexSoundID= string.Empty;
			 _t_SoundTemplate107.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate107.Name= "Eyre_022";
			 _t_SoundTemplate107.Delay= 0;
			 _t_SoundTemplate107.IsLoop= false;
			 _t_SoundTemplate107.Volume= 1;
			msData.Add(_t_SoundTemplate107.key, _t_SoundTemplate107);

			SoundTemplate _t_SoundTemplate108 = new SoundTemplate();
			_t_SoundTemplate108.key = "eyrevo:020";
			 _t_SoundTemplate108.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate108.MutexSoundID= string.Empty;
			 _t_SoundTemplate108.MutexAndStopSoundID= "libbyvo:021,eyrevo:003,eyrevo:014,eyrevo:015,eyrevo:016,eyrevo:017,eyrevo:018,eyrevo:004,eyrevo:005,eyrevo:019,eyrevo:006,eyrevo:020,libbyvo:004,libbyvo:022,libbyvo:023,libbyvo:024,libbyvo:025,libbyvo:026,libbyvo:005,libbyvo:006,libbyvo:006_1,libbyvo:007";
			 _t_SoundTemplate108.Name= "Eyre_023";
			 _t_SoundTemplate108.Delay= 0;
			 _t_SoundTemplate108.IsLoop= false;
			 _t_SoundTemplate108.Volume= 1;
			msData.Add(_t_SoundTemplate108.key, _t_SoundTemplate108);

			SoundTemplate _t_SoundTemplate109 = new SoundTemplate();
			_t_SoundTemplate109.key = "eyrevo:007";
			 // The second entry that uses "Order". Its MutexAndStopSoundID names the eyrevo:008_n
			 // and eyrevo:009_n keys, which are added further down in the same pass.
			 _t_SoundTemplate109.PlayMode= "Order";
			 _t_SoundTemplate109.MutexSoundID= "libbyvo:021,libbyvo:008,eyrevo:007";
			 _t_SoundTemplate109.MutexAndStopSoundID= "libbyvo:021,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2";
			 _t_SoundTemplate109.Name= "Eyre_024:Eyre_025:Eyre_026:Eyre_027";
			 _t_SoundTemplate109.Delay= 0;
			 _t_SoundTemplate109.IsLoop= false;
			 _t_SoundTemplate109.Volume= 1;
			msData.Add(_t_SoundTemplate109.key, _t_SoundTemplate109);

			SoundTemplate _t_SoundTemplate110 = new SoundTemplate();
			_t_SoundTemplate110.key = "eyrevo:008";
			 _t_SoundTemplate110.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate110.MutexSoundID= "libbyvo:021,eyrevo:013,eyrevo:022,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:001,libbyvo:001,libbyvo:019";
			 // The stop list is shorter than MutexSoundID. It omits libbyvo:021 and the
			 // eyrevo:008_n and eyrevo:009_n keys that MutexSoundID names.
			 _t_SoundTemplate110.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:022,eyrevo:013,libbyvo:019";
			 _t_SoundTemplate110.Name= "Eyre_028:Eyre_029";
			 _t_SoundTemplate110.Delay= 0;
			 _t_SoundTemplate110.IsLoop= false;
			 _t_SoundTemplate110.Volume= 1;
			msData.Add(_t_SoundTemplate110.key, _t_SoundTemplate110);

			SoundTemplate _t_SoundTemplate111 = new SoundTemplate();
			_t_SoundTemplate111.key = "eyrevo:009";
			 _t_SoundTemplate111.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate111.MutexSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,libbyvo:021,eyrevo:013,eyrevo:022,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2";
			 _t_SoundTemplate111.MutexAndStopSoundID= "eyrevo:013,eyrevo:022,libbyvo:021,eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2";
			 _t_SoundTemplate111.Name= "Eyre_030:Eyre_031";
			 _t_SoundTemplate111.Delay= 0;
			 _t_SoundTemplate111.IsLoop= false;
			 _t_SoundTemplate111.Volume= 1;
			msData.Add(_t_SoundTemplate111.key, _t_SoundTemplate111);

			SoundTemplate _t_SoundTemplate112 = new SoundTemplate();
			_t_SoundTemplate112.key = "eyrevo:010";
			 _t_SoundTemplate112.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate112.MutexSoundID= "libbyvo:001,eyrevo:001,eyrevo:022,libbyvo:021,libbyvo:019";
			 _t_SoundTemplate112.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:022,libbyvo:021,libbyvo:019";
			 _t_SoundTemplate112.Name= "Eyre_032:Eyre_033";
			 _t_SoundTemplate112.Delay= 0;
			 _t_SoundTemplate112.IsLoop= false;
			 _t_SoundTemplate112.Volume= 1;
			msData.Add(_t_SoundTemplate112.key, _t_SoundTemplate112);

			SoundTemplate _t_SoundTemplate113 = new SoundTemplate();
			_t_SoundTemplate113.key = "eyrevo:011";
			 _t_SoundTemplate113.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate113.MutexSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,libbyvo:021,eyrevo:022,eyrevo:013";
			 _t_SoundTemplate113.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,eyrevo:022,libbyvo:021,eyrevo:013";
			 _t_SoundTemplate113.Name= "Eyre_034:Eyre_035";
			 _t_SoundTemplate113.Delay= 0;
			 _t_SoundTemplate113.IsLoop= false;
			 _t_SoundTemplate113.Volume= 1;
			msData.Add(_t_SoundTemplate113.key, _t_SoundTemplate113);

			SoundTemplate _t_SoundTemplate114 = new SoundTemplate();
			_t_SoundTemplate114.key = "eyrevo:012";
			 _t_SoundTemplate114.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate114.MutexSoundID= "libbyvo:021";
			 _t_SoundTemplate114.MutexAndStopSoundID= "libbyvo:021";
			 _t_SoundTemplate114.Name= "Eyre_051";
			 _t_SoundTemplate114.Delay= 0;
			 _t_SoundTemplate114.IsLoop= false;
			 _t_SoundTemplate114.Volume= 1;
			msData.Add(_t_SoundTemplate114.key, _t_SoundTemplate114);

			SoundTemplate _t_SoundTemplate115 = new SoundTemplate();
			_t_SoundTemplate115.key = "eyrevo:013";
			 _t_SoundTemplate115.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate115.MutexSoundID= "eyrevo:009,eyrevo:011,libbyvo:021,eyrevo:022,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:008,libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate115.MutexAndStopSoundID= "eyrevo:022,libbyvo:021,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:008,eyrevo:009,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate115.Name= "Eyre_052";
			 _t_SoundTemplate115.Delay= 0;
			 _t_SoundTemplate115.IsLoop= false;
			 _t_SoundTemplate115.Volume= 1;
			msData.Add(_t_SoundTemplate115.key, _t_SoundTemplate115);

			SoundTemplate _t_SoundTemplate116 = new SoundTemplate();
			_t_SoundTemplate116.key = "eyrevo:022";
			 _t_SoundTemplate116.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate116.MutexSoundID= "eyrevo:022,libbyvo:021,eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2";
			 _t_SoundTemplate116.MutexAndStopSoundID= "libbyvo:021,eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2";
			 _t_SoundTemplate116.Name= "Eyre_040:Eyre_041:Eyre_042:Eyre_043:Eyre_044";
			 _t_SoundTemplate116.Delay= 0;
			 _t_SoundTemplate116.IsLoop= false;
			 _t_SoundTemplate116.Volume= 1;
			msData.Add(_t_SoundTemplate116.key, _t_SoundTemplate116);

			SoundTemplate _t_SoundTemplate117 = new SoundTemplate();
			// hair:001, hair:002 and hair:003 share both lists. Their Names (Libby_053, Libby_001,
			// Libby_005) also appear inside the colon-joined Names of libbyvo:015 and libbyvo:001.
			_t_SoundTemplate117.key = "hair:001";
			 _t_SoundTemplate117.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate117.MutexSoundID= "libbyvo:010,hair:002,hair:003,hair:001,libbyvo:014,libbyvo:015,libbyvo:021";
			 _t_SoundTemplate117.MutexAndStopSoundID= "libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021";
			 _t_SoundTemplate117.Name= "Libby_053";
			 _t_SoundTemplate117.Delay= 0;
			 _t_SoundTemplate117.IsLoop= false;
			 _t_SoundTemplate117.Volume= 1;
			msData.Add(_t_SoundTemplate117.key, _t_SoundTemplate117);

			SoundTemplate _t_SoundTemplate118 = new SoundTemplate();
			_t_SoundTemplate118.key = "hair:002";
			 _t_SoundTemplate118.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate118.MutexSoundID= "libbyvo:010,hair:002,hair:003,hair:001,libbyvo:014,libbyvo:015,libbyvo:021";
			 _t_SoundTemplate118.MutexAndStopSoundID= "libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021";
			 _t_SoundTemplate118.Name= "Libby_001";
			 _t_SoundTemplate118.Delay= 0;
			 _t_SoundTemplate118.IsLoop= false;
			 _t_SoundTemplate118.Volume= 1;
			msData.Add(_t_SoundTemplate118.key, _t_SoundTemplate118);

			SoundTemplate _t_SoundTemplate119 = new SoundTemplate();
			_t_SoundTemplate119.key = "hair:003";
			 _t_SoundTemplate119.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate119.MutexSoundID= "libbyvo:010,hair:002,hair:003,hair:001,libbyvo:014,libbyvo:015,libbyvo:021";
			 _t_SoundTemplate119.MutexAndStopSoundID= "libbyvo:020,libbyvo:014,libbyvo:015,libbyvo:021";
			 _t_SoundTemplate119.Name= "Libby_005";
			 _t_SoundTemplate119.Delay= 0;
			 _t_SoundTemplate119.IsLoop= false;
			 _t_SoundTemplate119.Volume= 1;
			msData.Add(_t_SoundTemplate119.key, _t_SoundTemplate119);

			SoundTemplate _t_SoundTemplate120 = new SoundTemplate();
			// Quieter copies of 003:002 and 003:003 with Volume 0.6. 003:002_2, 003:002_3,
			// 003:003_2 and 003:003_3 use numbered variants of the name.
			_t_SoundTemplate120.key = "003:002_1";
			 _t_SoundTemplate120.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate120.MutexSoundID= string.Empty;
			 _t_SoundTemplate120.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate120.Name= "p003_ready";
			 _t_SoundTemplate120.Delay= 0;
			 _t_SoundTemplate120.IsLoop= false;
			 _t_SoundTemplate120.Volume= 0.6f;
			msData.Add(_t_SoundTemplate120.key, _t_SoundTemplate120);

			SoundTemplate _t_SoundTemplate121 = new SoundTemplate();
			_t_SoundTemplate121.key = "003:002_2";
			 _t_SoundTemplate121.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate121.MutexSoundID= string.Empty;
			 _t_SoundTemplate121.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate121.Name= "p003_ready1";
			 _t_SoundTemplate121.Delay= 0;
			 _t_SoundTemplate121.IsLoop= false;
			 _t_SoundTemplate121.Volume= 0.6f;
			msData.Add(_t_SoundTemplate121.key, _t_SoundTemplate121);

			SoundTemplate _t_SoundTemplate122 = new SoundTemplate();
			_t_SoundTemplate122.key = "003:002_3";
			 _t_SoundTemplate122.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate122.MutexSoundID= string.Empty;
			 _t_SoundTemplate122.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate122.Name= "p003_ready2";
			 _t_SoundTemplate122.Delay= 0;
			 _t_SoundTemplate122.IsLoop= false;
			 _t_SoundTemplate122.Volume= 0.6f;
			msData.Add(_t_SoundTemplate122.key, _t_SoundTemplate122);

			SoundTemplate _t_SoundTemplate123 = new SoundTemplate();
			_t_SoundTemplate123.key = "003:003_1";
			 _t_SoundTemplate123.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate123.MutexSoundID= string.Empty;
			 _t_SoundTemplate123.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate123.Name= "p003_fire";
			 _t_SoundTemplate123.Delay= 0;
			 _t_SoundTemplate123.IsLoop= false;
			 _t_SoundTemplate123.Volume= 0.6f;
			msData.Add(_t_SoundTemplate123.key, _t_SoundTemplate123);

			SoundTemplate _t_SoundTemplate124 = new SoundTemplate();
			_t_SoundTemplate124.key = "003:003_2";
			 _t_SoundTemplate124.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate124.MutexSoundID= string.Empty;
			 _t_SoundTemplate124.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate124.Name= "p003_fire1";
			 _t_SoundTemplate124.Delay= 0;
			 _t_SoundTemplate124.IsLoop= false;
			 _t_SoundTemplate124.Volume= 0.6f;
			msData.Add(_t_SoundTemplate124.key, _t_SoundTemplate124);

			SoundTemplate _t_SoundTemplate125 = new SoundTemplate();
			_t_SoundTemplate125.key = "003:003_3";
			 _t_SoundTemplate125.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate125.MutexSoundID= string.Empty;
			 _t_SoundTemplate125.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate125.Name= "p003_fire2";
			 _t_SoundTemplate125.Delay= 0;
			 _t_SoundTemplate125.IsLoop= false;
			 _t_SoundTemplate125.Volume= 0.6f;
			msData.Add(_t_SoundTemplate125.key, _t_SoundTemplate125);

			SoundTemplate _t_SoundTemplate126 = new SoundTemplate();
			// Each eyrevo:008_n and eyrevo:009_n entry holds one of the two names in eyrevo:008 or
			// eyrevo:009. For example, eyrevo:008 holds "Eyre_028:Eyre_029", and eyrevo:008_1
			// holds "Eyre_028" alone. All four share identical MutexSoundID and
			// MutexAndStopSoundID strings.
			_t_SoundTemplate126.key = "eyrevo:008_1";
			 _t_SoundTemplate126.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate126.MutexSoundID= "eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,libbyvo:021,eyrevo:022,eyrevo:008,eyrevo:009,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate126.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,eyrevo:022,libbyvo:021,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:008,eyrevo:009,libbyvo:019";
			 _t_SoundTemplate126.Name= "Eyre_028";
			 _t_SoundTemplate126.Delay= 0;
			 _t_SoundTemplate126.IsLoop= false;
			 _t_SoundTemplate126.Volume= 1;
			msData.Add(_t_SoundTemplate126.key, _t_SoundTemplate126);

			SoundTemplate _t_SoundTemplate127 = new SoundTemplate();
			_t_SoundTemplate127.key = "eyrevo:008_2";
			 _t_SoundTemplate127.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate127.MutexSoundID= "eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,libbyvo:021,eyrevo:022,eyrevo:008,eyrevo:009,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate127.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,eyrevo:022,libbyvo:021,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:008,eyrevo:009,libbyvo:019";
			 _t_SoundTemplate127.Name= "Eyre_029";
			 _t_SoundTemplate127.Delay= 0;
			 _t_SoundTemplate127.IsLoop= false;
			 _t_SoundTemplate127.Volume= 1;
			msData.Add(_t_SoundTemplate127.key, _t_SoundTemplate127);

			SoundTemplate _t_SoundTemplate128 = new SoundTemplate();
			_t_SoundTemplate128.key = "eyrevo:009_1";
			 _t_SoundTemplate128.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate128.MutexSoundID= "eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,libbyvo:021,eyrevo:022,eyrevo:008,eyrevo:009,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate128.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,eyrevo:022,libbyvo:021,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:008,eyrevo:009,libbyvo:019";
			 _t_SoundTemplate128.Name= "Eyre_030";
			 _t_SoundTemplate128.Delay= 0;
			 _t_SoundTemplate128.IsLoop= false;
			 _t_SoundTemplate128.Volume= 1;
			msData.Add(_t_SoundTemplate128.key, _t_SoundTemplate128);

			SoundTemplate _t_SoundTemplate129 = new SoundTemplate();
			_t_SoundTemplate129.key = "eyrevo:009_2";
			 _t_SoundTemplate129.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate129.MutexSoundID= "eyrevo:013,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,libbyvo:021,eyrevo:022,eyrevo:008,eyrevo:009,eyrevo:001,libbyvo:001,libbyvo:019";
			 _t_SoundTemplate129.MutexAndStopSoundID= "libbyvo:001,eyrevo:001,eyrevo:013,eyrevo:022,libbyvo:021,eyrevo:008_1,eyrevo:008_2,eyrevo:009_1,eyrevo:009_2,eyrevo:008,eyrevo:009,libbyvo:019";
			 _t_SoundTemplate129.Name= "Eyre_031";
			 _t_SoundTemplate129.Delay= 0;
			 _t_SoundTemplate129.IsLoop= false;
			 _t_SoundTemplate129.Volume= 1;
			msData.Add(_t_SoundTemplate129.key, _t_SoundTemplate129);

			SoundTemplate _t_SoundTemplate130 = new SoundTemplate();
			// main:001 to main:007 each hold one of the seven names from libbyvo:001, in the same
			// order. MutexSoundID is empty, and all seven share the eleven-key stop list.
			_t_SoundTemplate130.key = "main:001";
			 _t_SoundTemplate130.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate130.MutexSoundID= string.Empty;
			 _t_SoundTemplate130.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate130.Name= "Libby_001";
			 _t_SoundTemplate130.Delay= 0;
			 _t_SoundTemplate130.IsLoop= false;
			 _t_SoundTemplate130.Volume= 1;
			msData.Add(_t_SoundTemplate130.key, _t_SoundTemplate130);

			SoundTemplate _t_SoundTemplate131 = new SoundTemplate();
			_t_SoundTemplate131.key = "main:002";
			 _t_SoundTemplate131.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate131.MutexSoundID= string.Empty;
			 _t_SoundTemplate131.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate131.Name= "Libby_002";
			 _t_SoundTemplate131.Delay= 0;
			 _t_SoundTemplate131.IsLoop= false;
			 _t_SoundTemplate131.Volume= 1;
			msData.Add(_t_SoundTemplate131.key, _t_SoundTemplate131);

			SoundTemplate _t_SoundTemplate132 = new SoundTemplate();
			_t_SoundTemplate132.key = "main:003";
			 _t_SoundTemplate132.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate132.MutexSoundID= string.Empty;
			 _t_SoundTemplate132.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate132.Name= "Libby_003";
			 _t_SoundTemplate132.Delay= 0;
			 _t_SoundTemplate132.IsLoop= false;
			 _t_SoundTemplate132.Volume= 1;
			msData.Add(_t_SoundTemplate132.key, _t_SoundTemplate132);

			SoundTemplate _t_SoundTemplate133 = new SoundTemplate();
			_t_SoundTemplate133.key = "main:004";
			 _t_SoundTemplate133.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate133.MutexSoundID= string.Empty;
			 _t_SoundTemplate133.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate133.Name= "Libby_004";
			 _t_SoundTemplate133.Delay= 0;
			 _t_SoundTemplate133.IsLoop= false;
			 _t_SoundTemplate133.Volume= 1;
			msData.Add(_t_SoundTemplate133.key, _t_SoundTemplate133);

			SoundTemplate _t_SoundTemplate134 = new SoundTemplate();
			_t_SoundTemplate134.key = "main:005";
			 _t_SoundTemplate134.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate134.MutexSoundID= string.Empty;
			 _t_SoundTemplate134.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate134.Name= "Libby_005";
			 _t_SoundTemplate134.Delay= 0;
			 _t_SoundTemplate134.IsLoop= false;
			 _t_SoundTemplate134.Volume= 1;
			msData.Add(_t_SoundTemplate134.key, _t_SoundTemplate134);

			SoundTemplate _t_SoundTemplate135 = new SoundTemplate();
			_t_SoundTemplate135.key = "main:006";
			 _t_SoundTemplate135.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate135.MutexSoundID= string.Empty;
			 _t_SoundTemplate135.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate135.Name= "Libby_006";
			 _t_SoundTemplate135.Delay= 0;
			 _t_SoundTemplate135.IsLoop= false;
			 _t_SoundTemplate135.Volume= 1;
			msData.Add(_t_SoundTemplate135.key, _t_SoundTemplate135);

			SoundTemplate _t_SoundTemplate136 = new SoundTemplate();
			_t_SoundTemplate136.key = "main:007";
			 _t_SoundTemplate136.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate136.MutexSoundID= string.Empty;
			 _t_SoundTemplate136.MutexAndStopSoundID= "libbyvo:021,eyrevo:001,libbyvo:001,libbyvo:019,main:001,main:002,main:003,main:004,main:005,main:006,main:007";
			 _t_SoundTemplate136.Name= "Libby_007";
			 _t_SoundTemplate136.Delay= 0;
			 _t_SoundTemplate136.IsLoop= false;
			 _t_SoundTemplate136.Volume= 1;
			msData.Add(_t_SoundTemplate136.key, _t_SoundTemplate136);

			SoundTemplate _t_SoundTemplate137 = new SoundTemplate();
			// 011:005_1, _2 and _3 copy every field of 011:005 except the key. Lis("011", "005")
			// returns only 011:005, while Lis("011") returns all four.
			_t_SoundTemplate137.key = "011:005_1";
			 _t_SoundTemplate137.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate137.MutexSoundID= string.Empty;
			 _t_SoundTemplate137.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate137.Name= "p011_cur";
			 _t_SoundTemplate137.Delay= 0;
			 _t_SoundTemplate137.IsLoop= true;
			 _t_SoundTemplate137.Volume= 0.7f;
			msData.Add(_t_SoundTemplate137.key, _t_SoundTemplate137);

			SoundTemplate _t_SoundTemplate138 = new SoundTemplate();
			_t_SoundTemplate138.key = "011:005_2";
			 _t_SoundTemplate138.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate138.MutexSoundID= string.Empty;
			 _t_SoundTemplate138.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate138.Name= "p011_cur";
			 _t_SoundTemplate138.Delay= 0;
			 _t_SoundTemplate138.IsLoop= true;
			 _t_SoundTemplate138.Volume= 0.7f;
			msData.Add(_t_SoundTemplate138.key, _t_SoundTemplate138);

			SoundTemplate _t_SoundTemplate139 = new SoundTemplate();
			_t_SoundTemplate139.key = "011:005_3";
			 _t_SoundTemplate139.PlayMode= "NoRepetitionRandom";
			 _t_SoundTemplate139.MutexSoundID= string.Empty;
			 _t_SoundTemplate139.MutexAndStopSoundID= string.Empty;
			 _t_SoundTemplate139.Name= "p011_cur";
			 _t_SoundTemplate139.Delay= 0;
			 _t_SoundTemplate139.IsLoop= true;
			 _t_SoundTemplate139.Volume= 0.7f;
			msData.Add(_t_SoundTemplate139.key, _t_SoundTemplate139);

		}
		// On every call, including the first, the caller receives the live shared dictionary and
		// not a snapshot.
		return msData;
	}

	/// <summary>
	/// Builds one key by joining the arguments with colons and returns the matching entry, or null
	/// when there is none. Tem("general", "003") and Tem("general:003") both build "general:003"
	/// and return the same instance. Unlike Lis, there is no prefix matching: Tem("003") builds
	/// "003", which is not a key, so it returns null.
	/// </summary>
	public static SoundTemplate Tem(params object[] keys)
	{
		// Ensures the table is filled before the lookup; the returned dictionary is ignored in
		// favour of msData.
		Dic();
		// keys[0] is read with no length check, so calling Tem() with no arguments throws
		// IndexOutOfRangeException before any lookup. A null first argument throws
		// NullReferenceException at ToString.
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		// With a single argument the builder already holds the whole key. This lets an id taken
		// straight from one of the comma-separated mutex lists, such as "libbyvo:021", be looked
		// up unchanged.
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				// Appends a colon before each later part and none after the last, so ("011",
				// "005_1") becomes "011:005_1". Integers are written without padding, so (11, 5)
				// becomes "11:5" and finds nothing.
				builder.Append(":").Append(keys[i].ToString());
			}
		}
		SoundTemplate t;
		// TryGetValue does one exact, case-sensitive lookup. "General:001" misses because the
		// stored key is "general:001".
		if (msData.TryGetValue(builder.ToString(), out t))
		{
			return t;
		}
		// A missing key gives null rather than an exception, so callers must check the result
		// before reading its fields.
		return null;
	}
	#endregion
}
