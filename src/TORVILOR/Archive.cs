/*
 * Persists player progress in PlayerPrefs in two ways. A GameProgressData singleton keeps a
 * Game_Data_List serialized as one JSON string, and it also reads and writes many single int and
 * string values directly. InitGameData must run to load the JSON; until then, or when nothing is
 * stored, mGameData stays null and the queries return defaults. Each setter that touches list data
 * creates mGameData when needed, updates or appends through Game_Data_List, and re-serializes the
 * whole list at once. Game_Data_List keeps five lists that are searched linearly by key.
 */
using System.Collections.Generic;
using TORVILOR;
using UnityEngine;

namespace TORVILOR
{
    public class GameProgressData : MonoSingleton<GameProgressData>
    {
        /// <summary>
        /// PlayerPrefs key for the JSON blob; InitGameData reads it and SaveGameData writes it.
        /// </summary>
        private string key_data = "GameData";

        public Game_Data_List mGameData;

        public void InitGameData()
        {
            // GetString without a default yields an empty string when the key is absent, so
            // mGameData is then left as it was, possibly null.
            string text = PlayerPrefs.GetString(key_data);
            if (!string.Equals(text, string.Empty))
            {
                mGameData = JsonUtility.FromJson<Game_Data_List>(text);
            }
        }

        public void SaveGameData()
        {
            // Rewrites the full JSON on every change; SetNewSign, SetHands, SetDress,
            // SetPurchasedByCoin, SetGotGift and SetOpenGift all end here.
            string value = JsonUtility.ToJson(mGameData);
            PlayerPrefs.SetString(key_data, value);
        }

        public bool isNewSign(string key)
        {
            // With no data loaded, every item counts as new.
            if (mGameData == null)
            {
                return true;
            }
            return mGameData.GetNewItemState(key);
        }

        public void SetNewSign(string key, bool isNew)
        {
            if (mGameData == null)
            {
                // Created lazily so that a first write works even when InitGameData found nothing
                // stored.
                mGameData = new Game_Data_List();
            }
            mGameData.SetNewItemState(key, isNew);
            SaveGameData();
        }

        /// <summary>
        /// Entries are keyed by the pair of type and index: after SetHands with type a, index 2 and
        /// key k, QueryHands(a, 2) returns k while QueryHands(a, 1) returns an empty string.
        /// </summary>
        public string QueryHands(string type, int index)
        {
            if (mGameData == null)
            {
                return string.Empty;
            }
            return mGameData.GetHandInfoByType(type, index);
        }

        public void SetHands(string type, int index, string key)
        {
            if (mGameData == null)
            {
                mGameData = new Game_Data_List();
            }
            mGameData.SetHandInfoByType(type, index, key);
            SaveGameData();
        }

        public string QueryDress(string type)
        {
            // Holds one key per type; SetDress with the same type overwrites the earlier key.
            if (mGameData == null)
            {
                return string.Empty;
            }
            return mGameData.GetDressDataByType(type);
        }

        public void SetDress(string type, string key)
        {
            if (mGameData == null)
            {
                mGameData = new Game_Data_List();
            }
            mGameData.SetDressDataByType(type, key);
            SaveGameData();
        }

        /// <summary>
        /// The coin-purchase flag shares its Game_ItemData entry with the new-item flag for the
        /// same key.
        /// </summary>
        public bool IsPurchasedByCoin(string key)
        {
            if (mGameData == null)
            {
                return false;
            }
            return mGameData.GetPurchasedByCoinItemState(key);
        }

        public void SetPurchasedByCoin(string key, bool state)
        {
            if (mGameData == null)
            {
                mGameData = new Game_Data_List();
            }
            mGameData.SetPurchasedByCoinItemState(key, state);
            SaveGameData();
        }

        /// <summary>
        /// IsGotGift and IsOpenGift read separate lists, so a key can be marked in one without the
        /// other.
        /// </summary>
        public bool IsGotGift(string key)
        {
            if (mGameData == null)
            {
                return false;
            }
            return mGameData.GetGiftItemState(key);
        }

        public void SetGotGift(string key, bool state)
        {
            if (mGameData == null)
            {
                mGameData = new Game_Data_List();
            }
            mGameData.SetGiftItemState(key, state);
            SaveGameData();
        }

        public bool IsOpenGift(string key)
        {
            if (mGameData == null)
            {
                return false;
            }
            return mGameData.GetIsOpenGift(key);
        }

        public void SetOpenGift(string key, bool state)
        {
            if (mGameData == null)
            {
                mGameData = new Game_Data_List();
            }
            mGameData.SetIsOpenGift(key, state);
            SaveGameData();
        }

        public int GetHeart()
        {
            // Hearts live outside the JSON, under their own int key, and start at 0.
            return PlayerPrefs.GetInt("Heart", 0);
        }

        public void AddHeart()
        {
            SetHeart(GetHeart() + 1);
        }

        public void SetHeart(int value)
        {
            // Negative values are clamped: SetHeart(-3) stores 0, so AddHeart always counts up
            // from zero or more.
            value = ((value > 0) ? value : 0);
            PlayerPrefs.SetInt("Heart", value);
            PlayerPrefs.Save();
        }

        public static int AppraiseStart
        {
            get
            {
                // Static and stored under LoginTimes; -1 means it was never written. The setter
                // does not call PlayerPrefs.Save.
                return PlayerPrefs.GetInt("LoginTimes", -1);
            }
            set
            {
                PlayerPrefs.SetInt("LoginTimes", value);
            }
        }

        public bool IsFirstRunMainScene()
        {
            // Defaults to 1, so this is true until DisenableFirstRunMainScene stores 0.
            return PlayerPrefs.GetInt("IsFirstRunMainScene", 1) == 1;
        }

        public void DisenableFirstRunMainScene()
        {
            PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
        }

        public bool IsFlySpaLock()
        {
            // Defaults to 0, so this is false until SetFlySpaLock stores 1; nothing shown clears
            // it.
            return PlayerPrefs.GetInt("IsFlySpaLock", 0) == 1;
        }

        public void SetFlySpaLock()
        {
            PlayerPrefs.SetInt("IsFlySpaLock", 1);
        }

        public bool IsFlyNailLock()
        {
            return PlayerPrefs.GetInt("IsFlyNailLock", 0) == 1;
        }

        public void SetFlyNailLock()
        {
            PlayerPrefs.SetInt("IsFlyNailLock", 1);
        }

        public bool IsFirstInFDressUp()
        {
            // The flag here runs the other way: a stored 0 means first, and the setter writes 1.
            return PlayerPrefs.GetInt("IsFirstInFDressUp", 0) == 0;
        }

        public void SetFirstInFDressUpDisable()
        {
            PlayerPrefs.SetInt("IsFirstInFDressUp", 1);
        }

        public bool IsFirstSendMessage()
        {
            return PlayerPrefs.GetInt("IsFirstSendMessage", 0) == 0;
        }

        public void SetFirstSendMessageDisable()
        {
            PlayerPrefs.SetInt("IsFirstSendMessage", 1);
        }

        public bool IsFirstClickPlay()
        {
            // Like IsFirstRunMainScene, the default 1 means first until 0 is stored.
            return PlayerPrefs.GetInt("IsFirstClickPlay", 1) == 1;
        }

        public void DisenableFirstClickPlay()
        {
            PlayerPrefs.SetInt("IsFirstClickPlay", 0);
        }

        /// <summary>
        /// Held in memory only, so it resets to false on every launch.
        /// </summary>
        public static bool isClickStoreBtn = false;

        public bool IsGuide()
        {
            // True while the stored value is 0; SetGuide writes 1 and saves at once.
            return PlayerPrefs.GetInt("IsGuide", 0) == 0;
        }

        public void SetGuide()
        {
            PlayerPrefs.SetInt("IsGuide", 1);
            PlayerPrefs.Save();
        }

        public string GetSignInTime()
        {
            // Returns a fixed placeholder string when no sign-in time has been stored.
            return PlayerPrefs.GetString("GetSignInTime", "1900_01_01");
        }

        public void SetSignInTime(string time)
        {
            PlayerPrefs.SetString("GetSignInTime", time);
            PlayerPrefs.Save();
        }

        public int GetSignInCount()
        {
            return PlayerPrefs.GetInt("GetSignInCount", 0);
        }

        public void AddSignInCount()
        {
            // Reads, adds one and saves, so the count goes up by exactly one per call.
            int value = GetSignInCount() + 1;
            PlayerPrefs.SetInt("GetSignInCount", value);
            PlayerPrefs.Save();
        }

        public string GetCurrentSignInGift()
        {
            return PlayerPrefs.GetString("GetCurrentSignInGift", string.Empty);
        }

        public void SetCurrentSignInGift(string gift)
        {
            PlayerPrefs.SetString("GetCurrentSignInGift", gift);
            PlayerPrefs.Save();
        }

        public void DefaultCurrentSignInGift()
        {
            // Same effect as SetCurrentSignInGift(string.Empty).
            PlayerPrefs.SetString("GetCurrentSignInGift", string.Empty);
            PlayerPrefs.Save();
        }

        public bool IsPopShowDialog()
        {
            // True until CantPopShowDialog stores 0.
            return PlayerPrefs.GetInt("IsPopShowDialog", 1) == 1;
        }

        public void CantPopShowDialog()
        {
            PlayerPrefs.SetInt("IsPopShowDialog", 0);
            PlayerPrefs.Save();
        }

        public bool IsFirstDiamond()
        {
            // True while the stored value is 0; SetFirstDiamond stores 1.
            return PlayerPrefs.GetInt("IsFirstDiamond", 0) == 0;
        }

        public void SetFirstDiamond()
        {
            PlayerPrefs.SetInt("IsFirstDiamond", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Serializable so JsonUtility writes its public lists into the JSON that GameProgressData
    /// saves.
    /// </summary>
    [System.Serializable]
    public class Game_Data_List
    {
        public List<Game_ItemData> allItemData = new List<Game_ItemData>();

        public List<Game_HandInfo> allHandInfo = new List<Game_HandInfo>();

        public List<Game_DressData> allDressData = new List<Game_DressData>();

        public List<Game_GetGiftItem> giftItemData = new List<Game_GetGiftItem>();

        public List<Game_OpneGift> openGiftData = new List<Game_OpneGift>();

        public bool GetNewItemState(string key)
        {
            // The empty-list check gives the same answer as the loop; an unknown key also yields
            // true.
            if (allItemData.Count <= 0)
            {
                return true;
            }
            for (int i = 0; i < allItemData.Count; i++)
            {
                if (allItemData[i].itemKey == key)
                {
                    return allItemData[i].mGameItemInfo.isNew;
                }
            }
            return true;
        }

        public void SetNewItemState(string key, bool state)
        {
            // Only the first entry with a matching key is updated; a new key appends an entry
            // whose coin flag stays false.
            bool flag = false;
            for (int i = 0; i < allItemData.Count; i++)
            {
                if (allItemData[i].itemKey == key)
                {
                    allItemData[i].mGameItemInfo.isNew = state;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                Game_ItemData game_ItemData = new Game_ItemData();
                game_ItemData.itemKey = key;
                game_ItemData.mGameItemInfo = new Game_ItemInfo
                {
                    isNew = state
                };
                allItemData.Add(game_ItemData);
            }
        }

        /// <summary>
        /// Unknown keys and an empty list read as not purchased.
        /// </summary>
        public bool GetPurchasedByCoinItemState(string key)
        {
            if (allItemData.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < allItemData.Count; i++)
            {
                if (allItemData[i].itemKey == key)
                {
                    return allItemData[i].mGameItemInfo.isPurchasedByCoin;
                }
            }
            return false;
        }

        public void SetPurchasedByCoinItemState(string key, bool state)
        {
            bool flag = false;
            for (int i = 0; i < allItemData.Count; i++)
            {
                if (allItemData[i].itemKey == key)
                {
                    allItemData[i].mGameItemInfo.isPurchasedByCoin = state;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                Game_ItemData game_ItemData = new Game_ItemData();
                game_ItemData.itemKey = key;
                // The new entry keeps isNew true from its initializer, so after setting the coin
                // flag for a fresh key, GetNewItemState still returns true.
                game_ItemData.mGameItemInfo = new Game_ItemInfo
                {
                    isPurchasedByCoin = state
                };
                allItemData.Add(game_ItemData);
            }
        }

        public string GetHandInfoByType(string type, int index)
        {
            if (allHandInfo.Count <= 0)
            {
                return string.Empty;
            }
            for (int i = 0; i < allHandInfo.Count; i++)
            {
                // Both type and index must match; the first match wins.
                if (allHandInfo[i].type == type && allHandInfo[i].index == index)
                {
                    return allHandInfo[i].key;
                }
            }
            return string.Empty;
        }

        public void SetHandInfoByType(string type, int index, string key)
        {
            bool flag = false;
            for (int i = 0; i < allHandInfo.Count; i++)
            {
                if (allHandInfo[i].type == type && allHandInfo[i].index == index)
                {
                    allHandInfo[i].key = key;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                // Appended only when no entry has this type and index.
                allHandInfo.Add(new Game_HandInfo
                {
                    type = type,
                    index = index,
                    key = key
                });
            }
        }

        public string GetDressDataByType(string type)
        {
            if (allDressData.Count <= 0)
            {
                return string.Empty;
            }
            for (int i = 0; i < allDressData.Count; i++)
            {
                // Matches on itemType alone; the first match wins.
                if (allDressData[i].itemType == type)
                {
                    return allDressData[i].itemKey;
                }
            }
            return string.Empty;
        }

        public void SetDressDataByType(string type, string key)
        {
            bool flag = false;
            for (int i = 0; i < allDressData.Count; i++)
            {
                if (allDressData[i].itemType == type)
                {
                    allDressData[i].itemKey = key;
                    flag = true;
                    break;
                }
            }
            // With no entry for this type, one is appended; otherwise the existing key is
            // replaced.
            if (!flag)
            {
                Game_DressData game_DressData = new Game_DressData();
                game_DressData.itemType = type;
                game_DressData.itemKey = key;
                allDressData.Add(game_DressData);
            }
        }

        /// <summary>
        /// Unknown keys and an empty list read as not received.
        /// </summary>
        public bool GetGiftItemState(string key)
        {
            if (giftItemData.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < giftItemData.Count; i++)
            {
                if (giftItemData[i].itemKey == key)
                {
                    return giftItemData[i].isGotGift;
                }
            }
            return false;
        }

        public void SetGiftItemState(string key, bool state)
        {
            // Updates the first entry with this key, or appends one carrying the given state.
            bool flag = false;
            for (int i = 0; i < giftItemData.Count; i++)
            {
                if (giftItemData[i].itemKey == key)
                {
                    giftItemData[i].isGotGift = state;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                Game_GetGiftItem game_GetGiftItem = new Game_GetGiftItem();
                game_GetGiftItem.itemKey = key;
                game_GetGiftItem.isGotGift = state;
                giftItemData.Add(game_GetGiftItem);
            }
        }

        /// <summary>
        /// Unknown keys and an empty list read as not opened.
        /// </summary>
        public bool GetIsOpenGift(string key)
        {
            if (openGiftData.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < openGiftData.Count; i++)
            {
                if (openGiftData[i].itemKey == key)
                {
                    return openGiftData[i].isOpenGift;
                }
            }
            return false;
        }

        public void SetIsOpenGift(string key, bool state)
        {
            // Same update-or-append rule as SetGiftItemState, applied to the open-gift list.
            bool flag = false;
            for (int i = 0; i < openGiftData.Count; i++)
            {
                if (openGiftData[i].itemKey == key)
                {
                    openGiftData[i].isOpenGift = state;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                Game_OpneGift game_OpneGift = new Game_OpneGift();
                game_OpneGift.itemKey = key;
                game_OpneGift.isOpenGift = state;
                openGiftData.Add(game_OpneGift);
            }
        }
    }

    /// <summary>
    /// Links a key to its flags. The setters shown always assign mGameItemInfo when they create an
    /// entry.
    /// </summary>
    [System.Serializable]
    public class Game_ItemData
    {
        public string itemKey = string.Empty;

        public Game_ItemInfo mGameItemInfo;
    }

    [System.Serializable]
    public class Game_DressData
    {
        public string itemType = string.Empty;

        public string itemKey = string.Empty;
    }

    /// <summary>
    /// Holds a key paired with a new flag.
    /// </summary>
    [System.Serializable]
    public class Game_NewItemData
    {
        public string itemKey = string.Empty;

        public bool isNew;
    }

    /// <summary>
    /// Holds a key paired with a coin-purchase flag.
    /// </summary>
    [System.Serializable]
    public class Game_PurchasedByCoinItemData
    {
        public string itemKey = string.Empty;

        public bool isPurchasedByCoin;
    }

    /// <summary>
    /// isNew starts true, so a freshly created entry counts as new until it is set false.
    /// </summary>
    [System.Serializable]
    public class Game_ItemInfo
    {
        public bool isPurchasedByCoin;

        public bool isNew = true;
    }

    /// <summary>
    /// Together, type and index identify an entry; key is the stored value.
    /// </summary>
    [System.Serializable]
    public class Game_HandInfo
    {
        public int index;

        public string type = string.Empty;

        public string key = string.Empty;
    }

    /// <summary>
    /// One per key in giftItemData.
    /// </summary>
    [System.Serializable]
    public class Game_GetGiftItem
    {
        public string itemKey = string.Empty;

        public bool isGotGift;
    }

    /// <summary>
    /// One per key in openGiftData.
    /// </summary>
    [System.Serializable]
    public class Game_OpneGift
    {
        public string itemKey = string.Empty;

        public bool isOpenGift;
    }
}
