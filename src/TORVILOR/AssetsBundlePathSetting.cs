/*
 * Builds bundle folder paths under the app's persistent data path. Reading each folder property
 * creates that directory if it is missing, so callers always get a folder that exists. The
 * category folders sit under the AssetsBundle root. ConfigDataFilePath is a file path: its folder
 * is ensured, but the file itself is not created.
 */
using System.IO;
using UnityEngine;

namespace TORVILOR{
    public class AssetsBundlePathSetting {
        /// <summary>
        /// 上传更新时，以及原始bundle存储的路径
        /// </summary>
        public static string AssetsBundleRootPath{
            get { return EnsurePath(Application.persistentDataPath + "/AssetsBundle"); }
        }

        /// <summary>
        /// 默认表数据文件
        /// </summary>
        public static string ConfigDataFilePath{
            get { return AssetsBundleRootPath + "/ConfigData.assetbundle"; }
        }

        /// <summary>
        /// 模型
        /// </summary>
        public static string ModelPath{
            get { return EnsurePath(AssetsBundleRootPath + "/Model"); }
        }

        /// <summary>
        /// 场景
        /// </summary>
        public static string ScenePath{
            get { return EnsurePath(AssetsBundleRootPath + "/Scene"); }
        }

        /// <summary>
        /// UI
        /// </summary>
        public static string UIPath{
            get { return EnsurePath(AssetsBundleRootPath + "/UI"); }
        }

        /// <summary>
        /// 确保给定的目录存在
        /// </summary>
        public static string EnsurePath(string path) {
            if(!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// 确保所有目录存在
        /// </summary>
        public static void EnsureAllPath() {
        // Each assignment only exists to run a getter and create that folder. The root folder is
        // created along the way.
        string ensure = ModelPath;
        ensure = UIPath;
        ensure = ScenePath;
        }
  
    }
}
