/*
 * Loads Unity asset bundles by category from the on-disk bundle folders and caches them. Static
 * entry points lazily create one persistent GameObject that carries this component. Awake adds an
 * AssetsBundleUpdater and creates an empty cache for each category. Every update or clear entry
 * point first unloads all cached bundles and atlases, then hands off to the updater or deletes the
 * root folder. Load requests go through LoadBundle, which returns a cached bundle or reads
 * <category folder>/<name>.assetbundle from disk and caches it. Models are instantiated fresh on
 * each call, while sprite atlases are kept in their own cache.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace TORVILOR{

    /// <summary>
    /// 用来管理与bundle有关的操作
    /// 通过gameobject组件的方式使用,因为一些回调需要使用协同
    /// </summary>
    public sealed class AssetsBundleManager : MonoBehaviour {
        /// <summary>
        /// Set by the Instance getter and reset to null in OnDestroy, so a destroyed manager is
        /// recreated on the next static call.
        /// </summary>
        private static AssetsBundleManager sInstance = null;

        //assets bundle 类型
        public enum AssetBundleType {
            Model = 0,
            Scene,
            UI,
            /// <summary>
            /// Quantity is the count of categories, not a category itself. Awake loops over
            /// 0..Quantity-1, so any new category must be declared before it.
            /// </summary>
            Quantity
        }
        private AssetsBundleManager(){}

        /// <summary>
        /// The new GameObject is active, so AddComponent runs Awake at once. The updater and the
        /// per-category caches therefore exist before the getter returns.
        /// </summary>
        private static AssetsBundleManager Instance{
            get{ 
                if(sInstance == null){
                    sInstance = new GameObject().AddComponent<AssetsBundleManager>();
                }
                return sInstance; 
            }
        } 

        /// <summary>
        /// Added in Awake on the same GameObject. All update operations go through it.
        /// </summary>
        AssetsBundleUpdater mAssetsBundleUpdater;
        /// <summary>
        /// Holds one name-to-bundle map per category, all created in Awake. LoadBundle indexes this
        /// by type directly, so a category without a map would throw.
        /// </summary>
        Dictionary<AssetBundleType,Dictionary<string,AssetBundle>> mAssetBundles = new Dictionary<AssetBundleType,Dictionary<string,AssetBundle>>();
        /// <summary>
        /// Keyed by atlas name, which is also the UI bundle name. It is cleared together with the
        /// bundles because its atlases come from them.
        /// </summary>
        Dictionary<string,SpriteAtlas> mAtlasDic = new Dictionary<string, SpriteAtlas>();

        #region 静态接口

        public static void ClearCache(){
            Instance._ClearCache();
        }

        /// <summary>
        /// bundle卸载
        /// 一般用于切换场景或修复的时候
        /// </summary>
        public static void UnloadAllBundles(){
            Instance.UnloadBundles();
        }
        /// <summary>
        /// 从streaming assets 中加载文件到程序中
        /// </summary>
        public static void UpdateBundleFromStreamingAssets(EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback){
            Instance._UpdateBundleFromStreamingAssets(processCallback, predownloadCallback, onFinishCallback);
        }

        /// <summary>
        /// 从web service加载文件
        /// </summary>
        public static void UpdateBundleFromWebService( EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback, EventAssetsBundleDownloadProgress onDownloadProgressCallback, string ipAddress = "127.0.0.1" ){
            Instance._UpdateBundleFromWebService( processCallback, predownloadCallback, ipAddress, onFinishCallback, onDownloadProgressCallback);
        }

        /// <summary>
        /// 强制寻找本地文件更新
        /// </summary>
        public static void ForceReplaceBundleFromStreamingAssets(){
            Instance._ForceReplaceBundleFromStreamingAssets();
        }

        /// <summary>
        /// load bundle
        /// </summary>
        public static bool LoadScene( string sceneBundleName ) {
           return Instance._LoadScene(sceneBundleName);
        }

        public static GameObject LoadModel( string modelBundleName,string objectName ){
            return Instance._LoadModel( modelBundleName, objectName );
        }

        public static SpriteAtlas LoadUIAtlas( string atlasName ){
            return Instance._LoadUIAtlas( atlasName );
        }

        #endregion

        #region 私有操作
        /// <summary>
        /// Bundles are unloaded before the recursive delete, which removes the Model, Scene and UI
        /// folders along with anything else under the root.
        /// </summary>
        void _ClearCache(){
            UnloadBundles();
            if(System.IO.Directory.Exists(AssetsBundlePathSetting.AssetsBundleRootPath)){
                System.IO.Directory.Delete(AssetsBundlePathSetting.AssetsBundleRootPath, true);
            }
        }
        /// <summary>
        /// Unloading first means no cached bundle or atlas outlives the update, so later loads read
        /// the refreshed files from disk.
        /// </summary>
        void _UpdateBundleFromStreamingAssets(EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback){
            UnloadBundles();
            mAssetsBundleUpdater.UpdateBundleFromStreamingAssets( processCallback,  predownloadCallback, onFinishCallback);
        }
        void _UpdateBundleFromWebService(EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, string ipAddress, EventAssetsBundleUpdateFinish onFinishCallback, EventAssetsBundleDownloadProgress onDownloadProgressCallback){
            UnloadBundles();
            mAssetsBundleUpdater.UpdateBundleFromWebService( ipAddress, processCallback, predownloadCallback, onFinishCallback, onDownloadProgressCallback );
        }
        void _ForceReplaceBundleFromStreamingAssets(){
            UnloadBundles();
            mAssetsBundleUpdater.ForceReplaceBundleFromStreamingAssets( );
        }
        /// <summary>
        /// Nothing is loaded from the scene bundle here. The result only says whether LoadBundle
        /// returned a bundle.
        /// </summary>
        bool _LoadScene( string bundleName ) {
            return LoadBundle( AssetBundleType.Scene, bundleName ) != null;
        }

        /// <summary>
        /// Returns a new instance on every call while the bundle stays cached. Returns null if the
        /// file is missing, the bundle fails to load, or it has no GameObject named objectName.
        /// </summary>
        GameObject _LoadModel( string bundleName, string objectName ){
            AssetBundle bundle = LoadBundle( AssetBundleType.Model, bundleName );

            if( bundle )
            {
                Object obj = bundle.LoadAsset( objectName, typeof(GameObject) );
                if( obj != null )
                {
                    return (GameObject)Instantiate( obj );
                }
            }
            return null;
        }

        /// <summary>
        /// The atlas name is used as both the bundle name and the asset name. For example, "Icons"
        /// reads UI/Icons.assetbundle and loads the asset "Icons" from it.
        /// </summary>
        SpriteAtlas _LoadUIAtlas( string atlasName ){
            if( mAtlasDic.ContainsKey( atlasName ) ){
                return mAtlasDic[ atlasName ];
            }

            AssetBundle bundle = LoadBundle( AssetBundleType.UI, atlasName );
            if( bundle )
            {
                Object obj = bundle.LoadAsset( atlasName, typeof(SpriteAtlas)  );
                if(obj != null )
                {
                    SpriteAtlas atlas = (SpriteAtlas)obj;
                    if( atlas )
                    {
                        // Keeps the atlas alive across scene loads. It stays in mAtlasDic until
                        // UnloadBundles clears it.
                        DontDestroyOnLoad( atlas );
                        mAtlasDic.Add(atlasName, atlas);
                        return mAtlasDic[ atlasName ];
                    }
                }
            }
            return null;
        }



        //关闭bundle
        void UnloadBundles(){
            // Unload(true) also destroys the assets loaded from each bundle. Cached atlases would
            // then be invalid, which is why mAtlasDic is cleared as well.
            foreach(KeyValuePair<AssetBundleType,Dictionary<string,AssetBundle>> t in mAssetBundles){
                foreach(KeyValuePair<string,AssetBundle> b in t.Value){
                    b.Value.Unload(true);
                }
                // The per-category maps are emptied but kept, so LoadBundle can still index every
                // category afterwards.
                t.Value.Clear();
            }
            mAtlasDic.Clear();
        }

        /// <summary>
        /// A cache hit returns at once. Otherwise the path is built from the category folder; for
        /// example, Model with "hero" gives &lt;root&gt;/Model/hero.assetbundle.
        /// </summary>
        AssetBundle LoadBundle( AssetBundleType type, string bundleName ) {
            Dictionary<string,AssetBundle> bundles = mAssetBundles [ type ];

            if(bundles.ContainsKey(bundleName)){
                return bundles[ bundleName ];
            }

            string path = string.Empty;
            switch( type ){
                case AssetBundleType.Scene:
                    path = AssetsBundlePathSetting.ScenePath + "/" + bundleName + ".assetbundle";
                    break;
                case AssetBundleType.UI:
                    path = AssetsBundlePathSetting.UIPath + "/" + bundleName + ".assetbundle";
                    break;
                case AssetBundleType.Model:
                    path = AssetsBundlePathSetting.ModelPath + "/" + bundleName + ".assetbundle";
                    break;
            }

            // A missing file or a failed load returns null and caches nothing, so the next call
            // tries the disk again.
            if(System.IO.File.Exists(path))
            {
                AssetBundle bundle = AssetBundle.LoadFromFile( path );
                
                if(bundle)
                {
                    bundles.Add(bundleName, bundle);
                
                    return bundle;
                }
            }
            return null;
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Runs inside the Instance getter's AddComponent, so everything below is ready for the
        /// first static call. DontDestroyOnLoad keeps the cached bundles across scene changes.
        /// </summary>
        void Awake() {
            name = "_Assets_Bundle_Manager";
            hideFlags = HideFlags.HideInHierarchy;
            mAssetsBundleUpdater = gameObject.AddComponent<AssetsBundleUpdater>( );
            DontDestroyOnLoad( gameObject );
            // Creates the empty Model, Scene and UI maps that LoadBundle and UnloadBundles rely
            // on.
            for(int i = 0; i < (int)AssetBundleType.Quantity;++i){
                mAssetBundles.Add((AssetBundleType)i,new Dictionary<string, AssetBundle>());
            }
        }
        /// <summary>
        /// Clearing the static reference lets Instance build a fresh manager after this one is
        /// destroyed.
        /// </summary>
        void OnDestroy() {
            sInstance = null;
        }
        #endregion
    }
}
