// The maker's SDK facade: scene-graph helpers, randomness, screen capture and the calls into the phone's services (stand-ins in stubs/Services).
using System;
using System.Collections.Generic;
using System.IO;
using NativeServices;
using UnityEngine;

public static class WJUtils
{
    public enum ChartboostLocation
    {
        Default,
        Startup,
        LevelComplete
    }

    public delegate void HuaWeiGiftCodeDelegate();

    // Raised when a reward video granted its reward (key, 1).
    public static event Action<string, int> OnGetFreeRewardVideoCallback;
    // Raised when a reward video closed (key, 1 if it was watched to the end, else 0).
    public static event Action<string, int> OnGetFreeRewardVideoClose;
    // An ad was tapped: 1 banner, 2 interstitial, 3 video.
    public static event Action<int> onAdsClick;
    public static event Action onInterstitialStop;
    public static HuaWeiGiftCodeDelegate OnHuaWeiGiftCodeSuccessed;

    // Purchases and video unlocks are kept in PlayerPrefs: a purchase as the int 1 under the
    // product id itself (Common.IsInAppPurchased reads that key too), an unlock under this prefix.
    const string GetFreeKeyPrefix = "GetFree_";
    const string AdsRemovedKey = "WJ_AdsRemoved";

    static bool sIapDisabled;
    static bool sCaptureFullScreen = true;
    static Vector2 sCaptureSize;
    static Texture2D sLastScreenshot;
    static int sScreenshotCount;
    static readonly Dictionary<string, float> sLastClicks = new Dictionary<string, float>();
    static readonly List<KeyValuePair<float, Action>> sTimers = new List<KeyValuePair<float, Action>>();

    // The services' events are handed on to the SDK's own; a relaunch runs this again, so each
    // handler is taken off before it is put on.
    static WJUtils()
    {
        Ads.Clicked -= OnAdsClicked;
        Ads.Clicked += OnAdsClicked;
        Ads.InterstitialStopped -= OnInterstitialStopped;
        Ads.InterstitialStopped += OnInterstitialStopped;
    }

    static void OnAdsClicked(int kind)
    {
        if (onAdsClick != null)
        {
            onAdsClick(kind);
        }
    }

    static void OnInterstitialStopped()
    {
        if (onInterstitialStop != null)
        {
            onInterstitialStop();
        }
    }

    // ---------------------------------------------------------------- scene graph

    // A direct child of parent by name (or a path "a/b"), inactive ones included; with no parent,
    // an active object anywhere.
    public static GameObject FindGameObjectByName(this GameObject parent, string name)
    {
        if (parent == null)
        {
            return GameObject.Find(name);
        }
        Transform t = parent.transform.Find(name);
        return t != null ? t.gameObject : null;
    }

    // The first descendant of parent named name, depth first, inactive ones included.
    public static GameObject FindGameObjectByNameInAllChildren(this GameObject parent, string name)
    {
        if (parent == null)
        {
            return GameObject.Find(name);
        }
        Transform t = FindInChildren(parent.transform, name);
        return t != null ? t.gameObject : null;
    }

    static Transform FindInChildren(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindInChildren(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // The T on the descendant of parent named name.
    public static T FindComponent<T>(this GameObject parent, string name)
    {
        GameObject go = FindGameObjectByNameInAllChildren(parent, name);
        return go != null ? go.GetComponent<T>() : default(T);
    }

    // Puts child under parent, keeping its local position, rotation and scale; by default the
    // child takes the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject child, bool layerFollowParent = true)
    {
        if (child == null)
        {
            return null;
        }
        if (parent != null)
        {
            child.transform.SetParent(parent.transform, false);
            if (layerFollowParent)
            {
                child.layer = parent.layer;
            }
        }
        return child;
    }

    // An instance of the prefab at Resources path, made under parent (so its Awake already sees
    // its parents, as ScrollTypeBox's does); null (and an error) if there is none.
    public static GameObject InstantiatePrefab(this string path, GameObject parent = null)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("WJUtils.InstantiatePrefab: no prefab at " + path);
            return null;
        }
        GameObject go = parent != null ? UnityEngine.Object.Instantiate(prefab, parent.transform, false) : UnityEngine.Object.Instantiate(prefab);
        return AddChild(parent, go);
    }

    // Rebinds the skinned meshes of clothes to the role's bones of the same names, so they follow
    // the role's skeleton; returns the clothes.
    public static GameObject Skin2Skeleton(GameObject clothes, Transform[] bones)
    {
        Dictionary<string, Transform> byName = new Dictionary<string, Transform>();
        foreach (Transform bone in bones ?? new Transform[0])
        {
            if (bone != null && !byName.ContainsKey(bone.name))
            {
                byName.Add(bone.name, bone);
            }
        }
        foreach (SkinnedMeshRenderer smr in clothes.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            Transform[] own = smr.bones;
            if (own != null)
            {
                Transform[] bound = new Transform[own.Length];
                for (int i = 0; i < own.Length; i++)
                {
                    Transform match;
                    bound[i] = own[i] != null && byName.TryGetValue(own[i].name, out match) ? match : own[i];
                }
                smr.bones = bound;
            }
            Transform root;
            if (smr.rootBone != null && byName.TryGetValue(smr.rootBone.name, out root))
            {
                smr.rootBone = root;
            }
        }
        return clothes;
    }

    // ---------------------------------------------------------------- maths and timing

    // 0 .. max-1.
    public static int RandomInt(int max)
    {
        return UnityEngine.Random.Range(0, max);
    }

    // The angle in whole degrees from a to b seen from above, negative when b turns clockwise.
    public static int CalcIncludedAngle(Vector3 a, Vector3 b)
    {
        double la = Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
        double lb = Math.Sqrt(b.x * b.x + b.y * b.y + b.z * b.z);
        if (la == 0 || lb == 0)
        {
            return 0;
        }
        double cos = (a.x * b.x + a.y * b.y + a.z * b.z) / (la * lb);
        double angle = Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos))) * 180.0 / Math.PI;
        double crossY = a.z * b.x - a.x * b.z;
        return (int)(crossY < 0 ? -angle : angle);
    }

    // Screen pixels to UI units of the UI root canvas.
    public static Vector2 Pixel2Ngui(Vector2 pixels)
    {
        Canvas canvas = UGUITools.GetUIRootSrc<Canvas>();
        float scale = canvas != null ? canvas.scaleFactor : 1f;
        return scale > 0f ? pixels / scale : pixels;
    }

    // True at most once per interval seconds for each key.
    public static bool CanClick(string key, float interval)
    {
        float last;
        if (sLastClicks.TryGetValue(key, out last) && Time.time - last < interval)
        {
            return false;
        }
        sLastClicks[key] = Time.time;
        return true;
    }

    static void After(float seconds, Action action)
    {
        sTimers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        Player.Ticked -= OnTicked;
        Player.Ticked += OnTicked;
    }

    static void OnTicked(float deltaTime)
    {
        List<Action> due = new List<Action>();
        for (int i = sTimers.Count - 1; i >= 0; i--)
        {
            if (sTimers[i].Key <= Time.time)
            {
                due.Insert(0, sTimers[i].Value);
                sTimers.RemoveAt(i);
            }
        }
        if (sTimers.Count == 0)
        {
            Player.Ticked -= OnTicked;
        }
        foreach (Action action in due)
        {
            action();
        }
    }

    // ---------------------------------------------------------------- screen capture

    // The capture area: the full screen, or the given size.
    public static void SetCaptureScreenParm(bool isFullScreen, Vector2 size)
    {
        sCaptureFullScreen = isFullScreen;
        sCaptureSize = size;
    }

    static Texture2D Capture(bool isCapFullScreen)
    {
        int width = Screen.width;
        int height = Screen.height;
        if (!isCapFullScreen && !sCaptureFullScreen && sCaptureSize.x > 0 && sCaptureSize.y > 0)
        {
            width = (int)sCaptureSize.x;
            height = (int)sCaptureSize.y;
        }
        sLastScreenshot = new Texture2D(Math.Max(1, width), Math.Max(1, height));
        sLastScreenshot.name = "Screenshot";
        return sLastScreenshot;
    }

    public static Texture2D CaptureScreen(Camera camera, bool isCapFullScreen, int cullingMask = -1)
    {
        return Capture(isCapFullScreen);
    }

    // The capture is a blank texture of the capture size; the watermark texture is not drawn on
    // it, so its path goes unused.
    public static Texture2D CaptureScreenWithWaterMark3DIsCapFullScreen(string watermarkTexturePath, bool isCapFullScreen)
    {
        return Capture(isCapFullScreen);
    }

    // Shows the watermark template, captures the screen with it after delay seconds, hides it
    // again and hands the capture on.
    public static void AppendWatermarkTemplate(GameObject watermark, Action<Texture2D> onDone, float delay, int depth)
    {
        if (watermark != null)
        {
            watermark.SetActive(true);
        }
        After(delay, () =>
        {
            Texture2D tex = Capture(false);
            if (watermark != null)
            {
                watermark.SetActive(false);
            }
            if (onDone != null)
            {
                onDone(tex);
            }
        });
    }

    public static void ReleaseLastScreenshot()
    {
        sLastScreenshot = null;
    }

    static string WriteImage(Texture2D tex)
    {
        if (tex == null)
        {
            return string.Empty;
        }
        sScreenshotCount++;
        string folder = Application.persistentDataPath;
        if (string.IsNullOrEmpty(folder))
        {
            folder = Path.GetTempPath();
        }
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "screenshot_" + sScreenshotCount + ".png");
        File.WriteAllBytes(path, tex.EncodeToPNG());
        return path;
    }

    // Writes the last capture to a PNG file and returns its path ("" without a capture).
    public static string SaveLastScreenshot(bool withWatermark = false)
    {
        return WriteImage(sLastScreenshot);
    }

    public static string SaveLastScreenshotToSystemAlbum(string title)
    {
        return SaveTextureToSystemAlbum(sLastScreenshot, title);
    }

    public static string SaveTextureToSystemAlbum(Texture2D tex, string title)
    {
        string path = WriteImage(tex);
        if (path.Length > 0)
        {
            Album.SaveImage(path, title);
        }
        return path;
    }

    // ---------------------------------------------------------------- billing

    public static bool IsInAppPurchased(string iapId, string iapAllId = null)
    {
        return IsBought(iapId) || IsBought(iapAllId);
    }

    static bool IsBought(string iapId)
    {
        return !string.IsNullOrEmpty(iapId) && PlayerPrefs.GetInt(iapId, 0) == 1;
    }

    public static void SetInAppPurchased(string iapId, bool purchased = true)
    {
        if (string.IsNullOrEmpty(iapId))
        {
            return;
        }
        PlayerPrefs.SetInt(iapId, purchased ? 1 : 0);
        PlayerPrefs.Save();
    }

    // Asks the store to sell iapId; once paid, the purchase is recorded and callback(tag, iapId) raised.
    public static void InAppPurchase(int tag, string iapId, Action<int, string> callback)
    {
        Billing.Purchase(iapId, productId =>
        {
            SetInAppPurchased(productId, true);
            if (callback != null)
            {
                callback(tag, productId);
            }
        });
    }

    // Asks the store for earlier purchases; once found, they are recorded and callback(tag, "R") raised.
    public static void InAppRestore(int tag, Action<int, string> callback)
    {
        Billing.Restore(productIds =>
        {
            foreach (string productId in productIds)
            {
                SetInAppPurchased(productId, true);
            }
            if (callback != null)
            {
                callback(tag, "R");
            }
        });
    }

    // The store's products: dictionaries with "productID", "productPrice", "productDescription".
    public static List<object> GetProductInfoList()
    {
        return new List<object>(Billing.Products);
    }

    public static bool IsIapDisabled()
    {
        return sIapDisabled;
    }

    public static void SetIapDisabled(bool disabled)
    {
        sIapDisabled = disabled;
    }

    // ---------------------------------------------------------------- reward videos

    public static bool IsGetFreeRewardVideoReady(bool showHint = false, string key = null)
    {
        return RewardVideo.IsReady;
    }

    // Plays a reward video for key; watched to the end, it unlocks key and raises
    // OnGetFreeRewardVideoCallback, then (watched or not) OnGetFreeRewardVideoClose.
    public static void PlayGetFreeRewardVideo(string key, bool isMustPlay = false)
    {
        RewardVideo.Play(key, (videoKey, watched) =>
        {
            int rewarded = watched ? 1 : 0;
            if (watched)
            {
                SetGetFreeUnlocked(videoKey, true);
                if (OnGetFreeRewardVideoCallback != null)
                {
                    OnGetFreeRewardVideoCallback(videoKey, rewarded);
                }
            }
            if (OnGetFreeRewardVideoClose != null)
            {
                OnGetFreeRewardVideoClose(videoKey, rewarded);
            }
        });
    }

    public static bool IsGetFreeUnlocked(string key)
    {
        return PlayerPrefs.GetInt(GetFreeKeyPrefix + key, 0) == 1;
    }

    public static void SetGetFreeUnlocked(string key, bool unlocked)
    {
        PlayerPrefs.SetInt(GetFreeKeyPrefix + key, unlocked ? 1 : 0);
        PlayerPrefs.Save();
    }

    // ---------------------------------------------------------------- ads

    public static void ShowAds(string adId, char size, int x, int y)
    {
        Ads.ShowBanner(adId, size, x, y);
    }

    public static void HideAds()
    {
        Ads.HideBanner();
    }

    // Whether the banner was asked to show.
    public static bool IsAdsVisible()
    {
        return Ads.BannerVisible;
    }

    // Whether a banner was received and is on screen.
    public static bool IsAdsReallyVisible()
    {
        return Ads.BannerVisible && Ads.BannerSize != Vector2.zero;
    }

    public static Vector2 GetAdsRealSize(char size)
    {
        return IsAdsReallyVisible() ? Ads.BannerSize : Vector2.zero;
    }

    public static bool IsAdsRemoved()
    {
        return PlayerPrefs.GetInt(AdsRemovedKey, 0) == 1;
    }

    public static void SetAdsRemoved(bool removed)
    {
        PlayerPrefs.SetInt(AdsRemovedKey, removed ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void RemoveAds()
    {
        Ads.RemoveBanner();
    }

    public static void ShowChartboost(ChartboostLocation location)
    {
        Ads.ShowInterstitial(location.ToString());
    }

    public static void ShowTorvilorCrossInterstitial()
    {
        Ads.ShowCrossPromotion();
    }

    // ---------------------------------------------------------------- analytics

    public static void UmengEvent(string eventId)
    {
        Analytics.Event(eventId);
    }

    public static void UmengEvent(string eventId, string value)
    {
        Analytics.Event(eventId, value);
    }

    public static void UmengEvent(string eventId, string[] values)
    {
        Analytics.Event(eventId, values);
    }

    // ---------------------------------------------------------------- share, mail, urls, rating, notifications

    public static void SharePhoto(string path, string text, string appId)
    {
        Share.SharePhoto(path, text, appId);
    }

    public static void SendEMail(string text)
    {
        Mail.Send(text);
    }

    public static void OpenURL(string url)
    {
        Urls.Open(url);
    }

    public static void PromptForRating(string title, string message, string url)
    {
        Rating.Prompt("PromptForRating", title, message, url);
    }

    public static void FirstTimeRating(string title, string message, string url)
    {
        Rating.Prompt("FirstTimeRating", title, message, url);
    }

    public static void RegisterNotification()
    {
        Notifications.Register();
    }

    // ---------------------------------------------------------------- native dialogs and actions

    public static void CallAction_Void(int action, string param)
    {
        NativeActions.Call("CallAction_Void", action, param);
    }

    public static void ShowMoreGameDialog(string bundleId, string url)
    {
        NativeActions.Call("ShowMoreGameDialog", bundleId, url);
    }

    public static void ShowAwardDialog(string bundleId, string url)
    {
        NativeActions.Call("ShowAwardDialog", bundleId, url);
    }

    public static void HideMoreGameButton()
    {
        NativeActions.Call("HideMoreGameButton");
    }

    public static void ShowForParentDialog(string id, string url)
    {
        NativeActions.Call("ShowForParentDialog", id, url);
    }

    // Opens the gift-code dialog; a redeemed code raises OnHuaWeiGiftCodeSuccessed.
    public static void OpenHuaWeiGiftCode()
    {
        NativeActions.OpenGiftCode(() =>
        {
            if (OnHuaWeiGiftCodeSuccessed != null)
            {
                OnHuaWeiGiftCodeSuccessed();
            }
        });
    }

    // ---------------------------------------------------------------- device

    public static string GetDeviceType()
    {
        return Device.DeviceType;
    }

    public static string GetThisAppVerName()
    {
        return Device.AppVersionName;
    }

    public static bool IsIosLowPerformanceDeviceIPad2Mini1()
    {
        return Device.IsIPad2OrMini1;
    }
}
