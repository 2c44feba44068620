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
            Player.RegisterAsset("Entities/Character/Animation/PrinceDressUp", P012.Controller("prince", "DressUp"));
        }

        static void Build()
        {
            P012.UIRoot(ScrollBase.ScrollContainerType.MDressUp);
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, P012.Eye);
            GameObject root = Host.Build.Node("PrinceRoot", art);
            Prefabs.Roles.Arrow(root);
            Prefabs.Roles.BodyColliders(root);
            // The skin textures go on the body meshes; the head mesh takes three materials.
            Prefabs.Roles.PrinceBody(root, "Prince", Prefabs.Roles.PrinceParts).AddComponent<P016PrinceRole>();
            P016Scene scene = Host.Build.Node("PBase", null, typeof(P016Scene)).GetComponent<P016Scene>();
            scene.mPrinceMovePos = new Vector3(-0.5f, 0, 0);
        }
    }
}
