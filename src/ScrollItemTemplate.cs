/*
 * Holds one scroll item's settings and returns the entries in msData whose colon-separated key
 * begins with the given key segments, calling Dic() before the scan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ScrollItemTemplate
{

	public	string key               ;
	public	string Type              ;
	public	bool    CanDrag           ;
	public	bool    IsPaintbrush      ;
	public	string Icon              ;
	public	string IconDrag          ;
	public	string Offset            ;
	public	string Collision         ;
	public	string HeadOffset        ;
	public	string BodyIcon          ;
	public	string BodyOffset        ;
	public	string DesignIcon        ;
	public	string LockType          ;
	public	bool IsLocked_cn       ;
	public	bool CanGetFree_cn     ;
	public	bool IsLocked          ;
	public	bool CanGetFree        ;
	public	int Costed             ;
	public	string LevelCondition    ;
	public	bool IsGift            ;
	public	bool CanMultipleChoice   ;

	public static List<ScrollItemTemplate> Lis(params object[] keys)
	{
		Dic();
		string KeySearch = string.Empty;
		for (int i = 0; i < keys.Length; i++)
		{
			var item = keys[i];
			// Every key gets a trailing colon, so the keys (3, "a") build "3:a:".
			KeySearch += item + ":";
		}
		var Result = new List<ScrollItemTemplate>();
		foreach (var item in msData)
		{
			// Adding ":" to the stored key makes matches end on whole segments: "3:a" matches
			// "3:a:" but "3:ab" does not, and with no keys the empty prefix matches every entry.
			if (((item.Key) + ":").StartsWith(KeySearch))
			{
				Result.Add(item.Value);
			}
		}

		return Result;
	}
}
