/*
 * Static helpers shared across the game: store-listing constants, purchase checks, banner and
 * interstitial ads, store price and description lookups, and sound playback. Purchase checks
 * combine WJUtils purchase queries with a watch-a-video unlock path, which is switched on or off
 * by the last character of the GetAll product description. Sound calls resolve a key through
 * SoundTemplate and pick one of its ':'-separated file names. They load the clip from Resources,
 * trying the localized folder first, then play it through WJSound2D. The returned id is kept per
 * key in s_soundIds, where the stop, pause, resume and query methods look it up.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TORVILOR;

/// <summary>
/// 一些通用常量，和一些共用功能
/// </summary>
public class Common
{
    //如果使用featurebase的广告，那么这里配置广告id

    #region 过 审 配 置    

    //意见反馈的邮箱，一定要用自己的域名邮箱
    //另外一些渠道，比如itunes可能会验证域名，有的渠道可能会排除gmail邮箱等等（比如amazon）。
    public const string EMAIL_FEEDBACK = "contact@studio.example|Feedback about Princess Libby's Royal Ball – Crush with Lovely Prince!(Android) V";

    //分享时的邮件模板    
    public const string EMAIL_SHARE = "|Princess Libby's Royal Ball – Crush with Lovely Prince!" + "|Look at the best app for you!\n\nIt's the funnest Kids game.\n\nHere is a link to Princess Libby's Royal Ball – Crush with Lovely Prince in the App Store: https://play.google.com/store/apps/details?id=com.torvilor.libbyromanticnight|";

    //评分所用tiele， 一般标题为空
    public const string RATE_TITLE = "";
    //评分所用内容
    public const string RATE_MESSAGE = "If you like this game please rate it to keep free updates coming. Thanks!";

    //用户需要评分时自动弹出到的app链接地址
    public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.torvilor.libbyromanticnight";

    //如果评价过了，比如选择了remind me later，下次还评不评论
    public const bool RATE_NEW_VERSION_RATE_AGAIN = false;

    public const string URL_LIKE_US = "http://www.facebook.com/ExampleStudioGame";

    //MoreGame url - 按键点击弹出商店所要打开的指定app，可以播放 aa => 点击 播放  bb => 弹出 商店页面显示播放的app 来设置
    public const string URL_MOREGAME_DEF = @"market://search?q=examplestudio&c=apps";

    //给家长看的 url 地址
    public const string URL_FOR_PARENTS = "http://studio.example/for_parents.html";

    //Facebook分享 （url目前为无效地址，展示时客户端没有填 写validUrl而展示时不显示Learn more）
    public const string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";
    public const string FACEBOOK_SHARE = "";

    //设置一个输出保存图片到ios-photo的目录，这里为APP名
    public const string SAVETO_ALBUM_FOLDER = "Princess Libby's Royal Ball – Crush with Lovely Prince";

    // app id
    public const string PACKAGE_NAME = "com.torvilor.libbyromanticnight";

    // 程序名称. 用于彻底的卸载程序
    public const string DESCRIPTION_NAME = "Princess Libby's Royal Ball – Crush with Lovely Prince";

    // 游戏ID
    public const string THIS_APP_ID = "20181102plrb";

    // 程序商店地址
    public const string THIS_APP_STORE_URL = "market://details?id=com.torvilor.libbyromanticnight";

    // 程序商店地址unity广告使用
    public const string THIS_APP_STORE_URL_LONG = "https://play.google.com/store/apps/details?id=com.torvilor.libbyromanticnight";

    // Admob-广告ID
    public const string GOOGLE_ADS_ID = "YOUR_ADMOB_BANNER_ID";

    // Admob-line广告ID
    public const string GOODLE_ADS_ID_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_ID";

    #endregion//======================================================================

    /// <summary>
    /// ShowAds turns this into the horizontal argument it passes to WJUtils.ShowAds: Top becomes -1
    /// and Bottom becomes -2.
    /// </summary>
    public enum AdsPosition
    {
        Top = 0,
        Bottom = 1,
    }

    /// <summary>
    /// Set on every ShowAds call that is not skipped for removed ads, so ShowAdsLastPos can show
    /// the banner again at the same place; starts at Bottom.
    /// </summary>
    static private AdsPosition s_lastAdPos = AdsPosition.Bottom;
    /// <summary>
    /// Only incremented by ChartBoostAddCounter; no shown code reads it.
    /// </summary>
    static private int s_chartBoostCount = 0;
    /// <summary>
    /// Maps a sound key to the id of its most recent non-one-shot playback, so key-based stop,
    /// pause, resume and query calls act on the latest instance only.
    /// </summary>
    static private Dictionary<string, int> s_soundIds = new Dictionary<string, int>();
    static private string s_default_audio_path = "Audio/";
    /// <summary>
    /// Built lazily from the language setting on the first PlaySoundEffect call and then reused, so
    /// it keeps the language that was active at that first call.
    /// </summary>
    static private string s_localization_audio_path = null;
    /// <summary>
    /// Per-key timestamp from Time.realtimeSinceStartup of the last playback allowed by
    /// PlaySoundEffectByInterval.
    /// </summary>
    static protected Dictionary<string, float> mSoundLastPlayTime = new Dictionary<string, float>();
    /// <summary>
    /// Per-key position for sounds whose PlayMode is "Order"; the next file index to play.
    /// </summary>
    static protected Dictionary<string, int> mSoundOrder = new Dictionary<string, int>();

    #region - 共用功能 -

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsInAppPurchased()
    {
        // Starts true and is ANDed with all six per-item checks, so it stays true only when every
        // item counts as purchased.
        bool flag = true;
        flag &= IsSpaPurchased() &&
            IsNailPurchased() &&
            IsCostumePurchased() &&
            IsEyrePurchased() &&
            IsDatePurchased() &&
            IsLibbyPurchased();

        // The GetAll product on its own is enough to report everything as purchased.
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("GetAll").IapId, null) || flag;
    }

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsSpaPurchased()
    {
        // The video unlock for this item needs both the free-video switch from the store
        // description and the panel unlock state for "P015".
        bool flag = IsEnableVideoGetFree();
        flag &= GetFreePanel.IsUnlock("P015");
        // A real purchase of the item or of GetAll still wins even when the video path is off.
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Spa").IapId, StoreTemplate.Tem("GetAll").IapId) || flag;
    }

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsCostumePurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Costume").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsEyrePurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Eyre").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsNailPurchased()
    {
        bool flag = IsEnableVideoGetFree();
        // Same video-unlock rule as the spa check, using the panel key "P014".
        flag &= GetFreePanel.IsUnlock("P014");
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Nail").IapId, StoreTemplate.Tem("GetAll").IapId) || flag;
    }

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsDatePurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Date").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    /// <summary>
    /// 确认的行为有没有有被购买
    /// </summary>
    static public bool IsLibbyPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Libby").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    /// <summary>
    /// 确认的行为有没有有被购买（这里加个参数，用于总的IAPAll处理，对下那里显示Text版本的时候要用）
    /// 保留之前的函数，增加一个函数，支持IAPAll
    /// </summary>
    static public bool IsInAppPurchased(string iapId, string iapAllId = null, string iapAllTrueId = null)
    {
        // When purchasing is disabled through WJUtils, every item counts as owned.
        if (WJUtils.IsIapDisabled())
            return true;

        // The bundle ids are checked only when both are given; the recursive calls pass nulls, so
        // they go straight to the PlayerPrefs lookup and cannot recurse further.
        if (iapAllId != null && iapAllTrueId != null)
        {
            bool allPurchased = IsInAppPurchased(iapAllId, null, null) || IsInAppPurchased(iapAllTrueId, null, null);
            if (allPurchased)
                return true;
        }

        // A purchase is recorded as the integer 1 stored in PlayerPrefs under the IAP id itself; a
        // missing key reads as 0, meaning not bought.
        return PlayerPrefs.GetInt(iapId, 0) == 1;
    }

    /// <summary>
    /// 获取总的IAP价格    
    /// </summary>
    static public string GetIapGetAllPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("GetAll").IapId);
    }

    /// <summary>
    /// get game IAP price    
    /// </summary>
    static public string GetIapGamePrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Game").IapId);
    }

    /// <summary>
    /// get item IAP price
    /// </summary>    
    static public string GetIapItemPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Item").IapId);
    }

    /// <summary>
    /// get remove ad IAP price
    /// </summary>    
    static public string GetIapNoAdsPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("NoAds").IapId);
    }

    /// <summary>
    /// get dress IAP price
    /// </summary>    
    static public string GetIapDressPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Dress").IapId);
    }

    /// <summary>
    /// get pony IAP price
    /// </summary>    
    static public string GetIapPonyPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Pony").IapId);
    }

    /// <summary>
    /// 通过key获取形资源, 由于IAP id定义规则是key+"Pkg", 因此直接拿key来使用
    /// </summary>  
    static public string GetIapIslandPrice(string key)
    {
        // The key is passed straight to StoreTemplate, so it must match a store template key
        // exactly.
        return GetProductPriceByIapId(StoreTemplate.Tem(key).IapId);
    }

    // ***************************************************************************
    //广告显示
    static public void ShowAds(AdsPosition adPos)
    {
        // No banner is requested and the last position is left unchanged once ads are removed.
        if (IsAdsRemoved())
            return;

        //保存上一个广告位置到，用于 再show一次广告的时候使用
        s_lastAdPos = adPos;
        // Top maps to -1 and Bottom to -2; the other arguments go to WJUtils.ShowAds unchanged.
        int xPos = (adPos == AdsPosition.Top) ? -1 : -2;
        WJUtils.ShowAds( GOOGLE_ADS_ID, '5', -2, xPos); 
    }

    //获取广告最好的 位置，用于 _ads分割的时候
    static public AdsPosition GetAdsLastPos()
    {
        return s_lastAdPos;
    }

    //用最后 一个广告的显示位置，显示广告
    static public void ShowAdsLastPos()
    {
        // The banner is not restored on the pages named "P021" and "P000".
        if (PBase.PageName != "P021" && 
            PBase.PageName != "P000" )
        {
            ShowAds(s_lastAdPos);
        }
    }

    //获取最后加载广告的大小 512 * 51pixel 宽高
    static public Vector2 GetAdsRealSize()
    {
        // Returns a zero size when ads are removed, so layout code that offsets by the banner size
        // gets no offset.
        if (IsAdsRemoved())
            return Vector2.zero;

        return WJUtils.GetAdsRealSize('5');
    }

    //获取最后加载广告的大小 512 * 51pixel 宽高
    static public Vector2 GetAdsRealSizeNgui()
    {
        // Same size as GetAdsRealSize converted by WJUtils.Pixel2Ngui; still zero when ads are
        // removed.
        var retVal = WJUtils.Pixel2Ngui(GetAdsRealSize());
        
        return retVal;
    }

    //判断广告是否被 隐藏adremove
    static public bool IsAdsRemoved()
    {
        return WJUtils.IsAdsRemoved();
    }

    //广告是否找回并显示
    static public bool IsAdsReallyVisible()
    {
        return WJUtils.IsAdsReallyVisible();
    }

    /// <summary>
    /// 此方法已作废，请使用自动定位方法
    /// </summary>
    static public void SetUIAnchorOffsetByAds(string[] anchorGoPaths)
    {
    }

    // ***************************************************************************
    static public void ShowChartBoost(bool forceCount = false, bool forceShow = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
    {
        //先加一次进入后退出的计数
        ChartBoostAddCounter();
        //判断尝试有没有进行过次数检测，并且结果是否能直接进行显示
        ChartBoostCheckCounterAndShow(forceCount, forceShow, location);
    }

    /// <summary>
    /// Only counts; ChartBoostCheckCounterAndShow does not read this counter.
    /// </summary>
    static public void ChartBoostAddCounter()
    {
        s_chartBoostCount++;
    }

    /// <summary>
    /// Returns true only when a show was requested. Removed ads block it unless forceShow is set;
    /// otherwise either force flag triggers WJUtils.ShowChartboost. With both flags false it never
    /// shows.
    /// </summary>
    static public bool ChartBoostCheckCounterAndShow(bool forceCount = false, bool forceShow = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
    {
        if (WJUtils.IsAdsRemoved() && !forceShow)
            return false;

        if (forceCount || forceShow)
        {
            WJUtils.ShowChartboost(location);
            return true;
        }
        return false;
    }

    // ==========================================================================       

    static public string GetProductPriceByIapId(List<object> productInfoList, string iapId)
    {
        // Each entry must be a Dictionary<string, object> with string "productID" and
        // "productPrice" values; another shape throws on the cast or on the key lookup.
        foreach (System.Object item in productInfoList)
        {
            Dictionary<string, System.Object> itemInfo = (Dictionary<string, System.Object>)item;
            if ((string)itemInfo["productID"] == iapId)
            {
                // The first entry whose id matches wins.
                return (string)itemInfo["productPrice"];
            }
        }
        // The text "unknown" is returned when no entry matches, including when the list is empty.
        return "unknown";
    }

    static public string GetProductPriceByIapId(string iapId)
    {
        return GetProductPriceByIapId( WJUtils.GetProductInfoList(), iapId );
    }

    static public string GetProductDescription(List<object> productInfoList, string iapId)
    {
        foreach (System.Object item in productInfoList)
        {
            Dictionary<string, System.Object> itemInfo = (Dictionary<string, System.Object>)item;
            if ((string)itemInfo["productID"] == iapId)
            {
                // A matching entry without a description gives an empty string, which differs from
                // the "unknown" returned when no entry matches; IsEnableVideoGetFree relies on
                // this.
                if (itemInfo.ContainsKey("productDescription"))
                    return (string)itemInfo["productDescription"];
                else
                    return string.Empty;
            }
        }
        return "unknown";
    }

    static public string GetProductDescription(string iapId)
    {
        return GetProductDescription(WJUtils.GetProductInfoList(), iapId);
    }

    // ==========================================================================       
    /// <summary>
    /// soundKey 音效管理资源中的key
    /// </summary>   
    static public void PlaySoundEffect3D(GameObject go, string soundKey, bool isloop, float minDis, float maxDis, float volume, float delay, int audioSourceIndex = 0)
    {
        AudioSource audioSource;

        // Index N reuses the N-th AudioSource on the object; when there are fewer sources, one new
        // source is added and used.
        AudioSource[] audioSources = go.GetComponents<AudioSource>();
        if (audioSources.Length <= audioSourceIndex)
        {
            audioSource = go.AddComponent<AudioSource>();
            // Set so the added source does not start playing by itself before the clip and
            // settings below are applied.
            audioSource.playOnAwake = false;    //注意AudioSource的Awake时，会导致无法正确播放声音
        }
        else
        {
            audioSource = audioSources[audioSourceIndex];
        }

        SoundTemplate st = null;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }

        // Only the default Audio/ folder is used here; unlike PlaySoundEffect there is no
        // localized folder lookup.
        string[] soundName = st.Name.Split(new char[] { ':' });     //这个音效可能有多个文件名，用:隔开了，随机播放其中一个
        // For a name such as "a:b", either file is picked at random each call.
        audioSource.clip = Resources.Load(s_default_audio_path + soundName[WJUtils.RandomInt(soundName.Length)]) as AudioClip;
        audioSource.loop = isloop;
        audioSource.volume = volume;
        // Linear rolloff makes the volume fall off in a straight line from minDistance to
        // maxDistance.
        audioSource.rolloffMode = AudioRolloffMode.Linear;

        audioSource.minDistance = minDis;
        audioSource.maxDistance = maxDis;               //2014-07-30 3D声音的衰减需要设定
        //注意AudioSource在设置clip以后，再调用PlayOneShot可能播放的是前一个clip的声音，Play里面的PlayDelayed可能不会更新的
        audioSource.PlayDelayed(delay);
    }

    static public void PlaySoundEffect3D(GameObject go, string soundKey, int audioSourceIndex = 0)
    {
        SoundTemplate st = null;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }

        // The template's loop, volume and delay are used, with a fixed hearing range of 1 to 500
        // units.
        PlaySoundEffect3D(go, soundKey, st.IsLoop, 1f, 500f, st.Volume, st.Delay, audioSourceIndex);
    }

    static public void StopSoundEffect3D(GameObject go, int audioSourceIndex = -1)
    {
        AudioSource[] audioSources = go.GetComponents<AudioSource>();
        // -1 stops every AudioSource on the object; an index past the end is silently ignored.
        if (audioSourceIndex == -1)
        {
            foreach (AudioSource audioSource in audioSources)
            {
                audioSource.Stop();
            }
        }
        else if (audioSourceIndex < audioSources.Length)
        {
            audioSources[audioSourceIndex].Stop();
        }
    }

    // ==========================================================================       
    /// <summary>
    /// 背景音乐
    /// </summary>   
    static public void PlayBackground(string key)
    {
        //获取音效名称列表   
        string backName = SoundTemplate.Tem(key).Name;
        // A single name with no ':' gives a one-element array, so that name is always chosen.
        string[] soundName = backName.Split(new char[] { ':' });
        //随机获取音效名称
        backName = soundName[UnityEngine.Random.Range(0, soundName.Length)];
        // Music always plays at full volume 1.0, whatever the template's Volume is.
        WJSound2D.PlayBackgroundMusic(backName, 1.0f);
    }

    // ==========================================================================       
    /// <summary>
    /// 播放音效 返回soundkey
    /// </summary>   
    static public int PlaySoundEffect(string soundKey)
    {
        SoundTemplate st = null;
        if( !SoundTemplate.Dic().TryGetValue( soundKey, out st ) )
        {
            Debug.LogWarning( "not found SoundEffect key:" + soundKey );
            return -1;
        }
            
        return PlaySoundEffect( soundKey, st.Delay, st.IsLoop, st.Volume, false, st );        
    }

    static public int PlaySoundEffect(string soundKey, float probability)
    {
        // Range(0, 100) on ints yields 0..99, so rnd is 0.00..0.99; with probability 0.3 the sound
        // plays for the 31 values from 0.00 to 0.30.
        float rnd = UnityEngine.Random.Range( 0, 100 )/100.0f;

        if (rnd > probability) return -1;

        SoundTemplate st = null;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return -1;
        }

        return PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, false, st);
    }

    /// <summary>
    /// Central playback path that every other PlaySoundEffect overload reaches. Steps: pick a file
    /// by PlayMode, apply mutex rules, load the clip with the localized fallback, play it, then
    /// record the id. It returns -1 for any failure, for a skip, or for a one-shot play.
    /// </summary>
    static public int PlaySoundEffect(string soundKey, float delay = 0f, bool isLoop = false, float volume = 1f, bool bOneShot = false, SoundTemplate st = null)
    {
        int soundId = -1;
        // Callers that already looked up the template pass it in to avoid a second lookup.
        if (st == null)
        {
            if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
            {
                Debug.LogWarning("not found SoundEffect key:" + soundKey);
                return -1;
            }
        }

        string[] soundName;
        string randSoundName = string.Empty;

        //随机获取音效名称       
        soundName = st.Name.Split(new char[] { ':' });
        if (soundName.Length == 0)
        {
            Debug.LogWarning("没有指定的音效资源-播放失败:" + soundKey);
            return -1;
        }

        // Picks any file at random, the same way as in GetSoundLength.
        if (st.PlayMode == "NoRepetitionRandom")
        {
            randSoundName = soundName[UnityEngine.Random.Range(0, soundName.Length)];
        }
        else if (st.PlayMode == "Order")
        {
            // Order mode cycles through the files: for "a:b:c" successive calls play a, b, c, a.
            // The stored counter is wrapped modulo the count before use, so it stays in range even
            // if the template later lists fewer files.
            if (!mSoundOrder.ContainsKey(soundKey))
                mSoundOrder.Add(soundKey, 0);

            mSoundOrder[soundKey] = mSoundOrder[soundKey] % soundName.Length;

            randSoundName = soundName[mSoundOrder[soundKey]];

            mSoundOrder[soundKey]++;
        }

        // Any PlayMode other than the two handled above leaves the name empty, so the sound does
        // not play.
        if (randSoundName == string.Empty)
        {
            Debug.LogWarning("没有指定的音效资源-播放失败:" + soundKey);
            return -1;
        }

        // 互斥音效
        if (st.MutexSoundID != string.Empty)
        {
            // Comma-separated keys; if any of them is currently playing, this sound is skipped
            // rather than played over it.
            soundName = st.MutexSoundID.Split(new char[] { ',' });
            for (int i = 0; i < soundName.Length; i++)
            {
                if (IsPlaySoundEffect(soundName[i]) == true)
                {
                    Debug.Log("播放声音失败[被互斥掉了!]: " + soundKey);
                    return -1;
                }
            }
        }
        // 互斥停止音效                
        if (st.MutexAndStopSoundID != string.Empty)
        {
            // Unlike the list above, these comma-separated keys are stopped first and this sound
            // then plays.
            soundName = st.MutexAndStopSoundID.Split(new char[] { ',' });
            for (int i = 0; i < soundName.Length; i++)
            {
                StopSoundEffect(soundName[i]);
            }
        }

        //本地化处理        
        if (s_localization_audio_path == null)
            s_localization_audio_path = "Audio/" + IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString() + "/";

        //先尝试以本地化路径取音效文件
        AudioClip audio_clip = Resources.Load(s_localization_audio_path + randSoundName) as AudioClip;
        //如果没有则用默认的
        if (audio_clip == null)
            audio_clip = Resources.Load(s_default_audio_path + randSoundName) as AudioClip;

        //确认
        if (audio_clip == null)
        {
            Debug.LogWarning(string.Format("未找到  Audio Clip :{0} 和 {1}", s_localization_audio_path + randSoundName, s_default_audio_path + randSoundName));
            return -1;
        }

        // 播放声音
        if (bOneShot)
        {
            // One-shot plays return no id, so they are not recorded and cannot be stopped, paused
            // or queried by key.
            WJSound2D.PlayEffectOneShot(audio_clip, volume);
        }
        else
        {
            soundId = WJSound2D.PlayEffect(audio_clip, isLoop, volume, delay);

            // Only a successful play replaces the stored id, so a failed play keeps the previous
            // instance addressable.
            if (soundId != -1)
            {
                if (s_soundIds.ContainsKey(soundKey))
                {
                    s_soundIds[soundKey] = soundId;
                }
                else
                {
                    s_soundIds.Add(soundKey, soundId);
                }
            }
        }
        Debug.Log( "<color=green>  soundKey:   </color>" + soundKey + "====" + randSoundName);
        return soundId;
    }

    static public void PlaySoundEffectOneShot(string soundKey)
    {
        SoundTemplate st = null;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return;
        }

        PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, true, st);
    }

    static public void StopSoundEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            // Stops only the instance recorded most recently for this key; unknown keys are
            // ignored.
            StopSoundEffect(s_soundIds[soundKey]);
        }
    }

    static public void StopSoundEffect(int soundId)
    {
        WJSound2D.StopEffect(soundId);
    }

    /// <summary>
    /// Stops every effect except the latest instance of this key; if the key was never recorded,
    /// all effects are stopped.
    /// </summary>
    static public void StopSoundEffectExcept(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            WJSound2D.StopAllEffectExcept(s_soundIds[soundKey]);
        }
        else
        {
            WJSound2D.StopAllEffect();
        }
    }

    static public bool IsPlaySoundEffect(string soundKey)
    {
        // A key that was never played, or was only played as a one-shot, reports false.
        bool isPlaying = false;
        if (s_soundIds.ContainsKey(soundKey))
        {
            isPlaying = IsPlaySoundEffect(s_soundIds[soundKey]);
        }
        return isPlaying;
    }

    static public bool IsPlaySoundEffect(int soundId)
    {
        return WJSound2D.IsPlaying(soundId);
    }

    static public void PauseEffect(int soundId)
    {
        WJSound2D.PauseEffect(soundId);
    }

    static public void PauseEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            PauseEffect(s_soundIds[soundKey]);
        }
    }

    static public void ResumeEffect(int soundId)
    {
        WJSound2D.ResumeEffect(soundId);
    }

    static public void ResumeEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            ResumeEffect(s_soundIds[soundKey]);
        }
    }

    static public WJSound2D.PlayingEffectInfo FindSoundEffect(string soundKey)
    {
        if (s_soundIds.ContainsKey(soundKey))
        {
            return WJSound2D.FindEffect(s_soundIds[soundKey]);
        }
        return null;
    }    

    //以一定的时间间隔（interval）去频繁的播放一个音效（一般用于触摸反馈）
    //返回-1代表上次播放事件距离现在较短
    static public int PlaySoundEffectByInterval(string soundKey, float interval)
    {
        SoundTemplate st = null;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return -1;
        }

        return PlaySoundEffectByInterval(soundKey, interval, st.Delay, st.IsLoop, st.Volume);
    }

    static public int PlaySoundEffectByInterval(string soundKey, float interval, float delay, bool isLoop, float volume)
    {
        // The first call for a key always plays. Later calls play only once more than interval
        // seconds have passed. Example: with interval 0.2 and the last play at 10.0, a call at
        // 10.15 returns -1, while one at 10.25 plays and becomes the new timestamp.
        if (mSoundLastPlayTime.ContainsKey(soundKey))
        {
            // realtimeSinceStartup ignores Time.timeScale, so the spacing holds even while the
            // game is paused.
            if (mSoundLastPlayTime[soundKey] + interval < Time.realtimeSinceStartup)
            {
                // The timestamp moves only when a play is allowed, so rejected calls do not extend
                // the wait.
                mSoundLastPlayTime[soundKey] = Time.realtimeSinceStartup;
                return PlaySoundEffect(soundKey, delay, isLoop, volume);
            }
        }
        else
        {
            mSoundLastPlayTime.Add(soundKey, Time.realtimeSinceStartup);
            return PlaySoundEffect(soundKey, delay, isLoop, volume);
        }
        return -1;
    }

    static public void ClearIntervalSoundTimeDictionary()
    {
        mSoundLastPlayTime.Clear();
    }

    static public void ClearSoundOrderDictionary()
    {
        mSoundOrder.Clear();
    }

    /// <summary>
    /// Loads a clip the same way PlaySoundEffect does and returns its length in seconds, or -1 on
    /// failure. It always picks a random file and ignores PlayMode, so for a key with several files
    /// the length may belong to a different file than the next one played.
    /// </summary>
    static public float GetSoundLength(string soundKey)
    {
        SoundTemplate st = null;
        if (!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return -1.0f;
        }

        string[] soundName;
        string randSoundName = string.Empty;

        //随机获取音效名称       
        soundName = st.Name.Split(new char[] { ':' });
        if (soundName.Length == 0)
        {
            Debug.LogWarning("没有指定的音效资源-播放失败:" + soundKey);
            return -1.0f;
        }

        randSoundName = soundName[UnityEngine.Random.Range(0, soundName.Length)];

        if (randSoundName == string.Empty)
        {
            Debug.LogWarning("没有指定的音效资源-播放失败:" + soundKey);
            return -1.0f;
        }

        //本地化处理
        string localization_audio_path = "Audio/" + IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString() + "/";

        //先尝试以本地化路径取音效文件
        AudioClip audio_clip = Resources.Load(localization_audio_path + randSoundName) as AudioClip;
        //如果没有则用默认的
        if (audio_clip == null)
            audio_clip = Resources.Load(s_default_audio_path + randSoundName) as AudioClip;

        //确认
        if (audio_clip == null)
        {
            Debug.LogWarning(string.Format("未找到  Audio Clip :{0} 和 {1}", localization_audio_path + randSoundName, s_default_audio_path + randSoundName));
            return -1.0f;
        }

        return audio_clip.length;
    }    

    /// <summary>
    /// 首次弹出评分
    /// </summary>
    static public void ShowFirstTimeRate()
    {
        // The "first_rate_show" flag in PlayerPrefs makes this prompt appear once; it is set and
        // saved right after showing.
        if (PlayerPrefs.GetInt("first_rate_show", 0) == 0)
        {
            // An empty title is passed here rather than RATE_TITLE.
            WJUtils.FirstTimeRating("", RATE_MESSAGE, RATE_URL);
            PlayerPrefs.SetInt("first_rate_show", 1);
            PlayerPrefs.Save();
        }
    }   

    static public ParticleSystem ShowParticles(string name, GameObject parent, float destroyDelay = -1.0f, bool isSoundEffect = false)
    {
        ParticleSystem retGo;

        if (parent != null)
        {
            // The prefab must have a ParticleSystem on its root; otherwise GetComponent returns
            // null and the lines that follow fail.
            retGo = WJUtils.InstantiatePrefab(name, parent).GetComponent<ParticleSystem>();
        }
        else
        {
            retGo = WJUtils.InstantiatePrefab(name).GetComponent<ParticleSystem>();
        }

        // A zero or negative delay adds no AutoDestroy, so the caller owns the instance's
        // lifetime.
        if (destroyDelay > 0.0f)
        {
            retGo.gameObject.AddComponent<AutoDestroy>().Delay = destroyDelay;
        }

        if (isSoundEffect)
        {
            //提取粒子的名称
            string effectName = name.Substring(name.LastIndexOf('/') + 1);
            // The sound key is "Particles:" plus the text after the last '/': "FX/Sparkle" gives
            // "Particles:Sparkle", and a name with no '/' is used whole.
            PlaySoundEffect("Particles:" + effectName);
        }

        return retGo;
    }

    //=====================================================================
    /// <summary>
    /// 显示moreGame按钮    
    /// </summary>    
    static public void ShowMoreGameButton()
    {
    }

    static public GameObject InstantiateDump(string prefabFullpath)
    {
        // Loads from Resources and instantiates with no parent.
        var go = UnityEngine.Object.Instantiate(Resources.Load(prefabFullpath)) as GameObject;        

        // Only active Text components are returned by this GetComponentsInChildren overload, so
        // inactive children keep their prefab text.
        Text[] ts = go.GetComponentsInChildren<Text>();
        foreach( Text t in ts )
        {
            // Objects whose names start with '@' use that name as a StringsTemplate key, and their
            // text is replaced with the entry's text.
            if (t.name.StartsWith("@"))
                t.text = global::StringsTemplate.Tem(t.name).text;
        }

        return go;
    }

    static public GameObject InstantiateDump(string prefabFullpath, GameObject parent, bool layerFollowParent = true)
    {
        // The object is created first without a parent, then attached with WJUtils.AddChild;
        // layerFollowParent is passed through.
        return WJUtils.AddChild(parent, InstantiateDump(prefabFullpath), layerFollowParent);
    }

    //==========================================================================     
    //判断是否可以观看广告获取 vip 功能   
    static public bool IsEnableVideoGetFree()
    {
        bool Boon = false;
        // Reads the GetAll product description from the store list. Its last character acts as a
        // switch: '0' disables free video unlocks and anything else enables them.
        string tx = GetProductDescription(StoreTemplate.Tem("GetAll").IapId);
        // An empty description is treated as "1" so indexing the last character cannot fail. A
        // missing product gives "unknown", which ends in 'n' and so enables the feature.
        tx = tx == string.Empty ? "1" : tx;
        if (tx[tx.Length - 1] == '0')
        {
            Boon = false;
        }
        else
        {
            Boon = true;
        }
        return Boon; 
    }



    //===========================================================================

    #endregion
}
