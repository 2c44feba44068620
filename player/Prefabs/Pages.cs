using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    /// <summary>
    /// The pages PageManager loads from Resources "UI/<class name>", and the "UI/UI Root" it loads
    /// when the scene has none. Nothing loads SecondMenu, SnapshotUI or P001SnapshotUI as a page.
    /// </summary>
    public static class Pages
    {
        public static void Register()
        {
            Player.RegisterPrefab(GameConfigPath.UIROOT, () => Build.UI("UI Root", null, typeof(Canvas)));
            Player.RegisterPrefab("UI/InfoDialogUI", () => Page<InfoDialogUI>().gameObject);
            Player.RegisterPrefab("UI/LoadingSceneUI", () => Page<LoadingSceneUI>().gameObject);
            Player.RegisterPrefab("UI/ShopCenterUI", ShopCenterUI);
            Player.RegisterPrefab("UI/SnapshotUITest", SnapshotUITest);
        }

        static T Page<T>() where T : APageBase
        {
            return Build.UI(typeof(T).Name).AddComponent<T>();
        }

        static GameObject ShopCenterUI()
        {
            ShopCenterUI page = Page<ShopCenterUI>();
            Build.Set(page, "mBtnClose", Build.UI<Button>(page.gameObject, "BtnClose"));
            Build.Set(page, "mBtnRestore", Build.UI<Button>(page.gameObject, "BtnRestore"));
            return page.gameObject;
        }

        // The panel that Show/Hide switch is the child "SnapshotUITest"; the rest sits inside it.
        static GameObject SnapshotUITest()
        {
            SnapshotUITest page = Page<SnapshotUITest>();
            GameObject panel = Build.UI("SnapshotUITest", page.gameObject);
            Build.Set(page, "mask", Build.UI("Mask", panel));
            GameObject snapBG = Build.UI("SnapBG", panel);
            Build.Set(page, "snapBG", snapBG.transform);
            Build.Set(page, "snapTexture", Build.UI<RawImage>(snapBG, "SnapTexture"));
            foreach (string button in new[] { "closeBtn", "emailBtn", "sharBtn", "showBtn", "photoBtn" })
            {
                Build.Set(page, button, Build.UI<Button>(snapBG, button));
            }
            return page.gameObject;
        }
    }
}
