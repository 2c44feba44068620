using TORVILOR;
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>
    /// The prince's dress-up: the Art (the main camera, PrinceRoot with the arrow, the body
    /// colliders and the Prince: his body meshes under CH_Ayr, the bones Bip002 and the hair
    /// mount) and the UI Root with the MDressUp ScrollContainer, as the princess's scene has it.
    /// </summary>
    public static class P016
    {
        public static void Register()
        {
            Player.RegisterScene("P016", Build);
        }

        static void Build()
        {
            P012.UIRoot(ScrollBase.ScrollContainerType.MDressUp);
            GameObject art = Host.Build.Node("Art");
            P012.MainCamera(art, P012.Eye);
            GameObject root = Host.Build.Node("PrinceRoot", art);
            P012.Arrow(root);
            P012.BodyColliders(root);
            Prince(root);
            P016Scene scene = Host.Build.Node("PBase", null, typeof(P016Scene)).GetComponent<P016Scene>();
            scene.mPrinceMovePos = new Vector3(-0.5f, 0, 0);
        }

        // The skin textures go on the body meshes; the head mesh takes three materials.
        static void Prince(GameObject root)
        {
            GameObject ayr = Host.Build.Node("Prince", root, typeof(Animator));
            GameObject body = Host.Build.Node("CH_Ayr", ayr);
            foreach (string part in new[] { "CH_Ayr_head", "CH_Ayr_L_Foot", "CH_Ayr_L_Thigh", "CH_Ayr_Pelvis", "CH_Ayr_R_Foot", "CH_Ayr_R_Thigh", "CH_Ayr_Spine", "CH_Ayr_L_Hand", "CH_Ayr_R_Hand" })
            {
                Host.Build.Node(part, body, typeof(SkinnedMeshRenderer));
            }
            body.transform.Find("CH_Ayr_head").GetComponent<Renderer>().sharedMaterials = new[] { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
            Host.Build.Node("Bip002", ayr);
            Host.Build.Node("location_hair", ayr);
            ayr.AddComponent<P016PrinceRole>();
        }
    }
}
