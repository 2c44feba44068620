using System;
using System.Linq;
using TORVILOR;
using UnityEngine;

namespace Host.Prefabs
{
    /// <summary>
    /// The couple's bodies as the scenes share them, the princess's mounts, and what stands at a role's feet. Each scene
    /// adds its own bones, points and role script to what these return.
    /// </summary>
    public static class Roles
    {
        /// <summary>The princess's face parts the make-up paints.</summary>
        public static readonly string[] Face =
        {
            "Eyebrow_r", "Eyebrow_l", "Eyeline_r", "Eyeline_l", "Eyeshadow_r", "Eyeshadow_l",
            "Eyelash_l", "Eyelash_r", "Blusher_r", "Blusher_l", "Facepaint", "Lipstick",
        };

        /// <summary>The prince's body parts his outfit skins (the head first), and the head alone.</summary>
        public static readonly string[] PrinceParts =
        {
            "CH_Ayr_head", "CH_Ayr_L_Foot", "CH_Ayr_L_Thigh", "CH_Ayr_Pelvis", "CH_Ayr_R_Foot", "CH_Ayr_R_Thigh", "CH_Ayr_Spine", "CH_Ayr_L_Hand", "CH_Ayr_R_Hand",
        };
        public static readonly string[] PrinceHead = { "CH_Ayr_head" };

        /// <summary>
        /// The princess: her Animator (and the given components), the bones Bip001 (child 0, empty)
        /// and the face parts, each with a main texture the make-up canvases size their saved
        /// texture from.
        /// </summary>
        public static GameObject PrincessBody(GameObject parent, string name, params Type[] components)
        {
            GameObject libby = Body(parent, name, components);
            Build.Node("Bip001", libby);
            foreach (string face in Face)
            {
                Build.Node(face, libby, typeof(MeshRenderer)).GetComponent<Renderer>().material.SetTexture("_MainTex", new Texture2D(64, 64));
            }
            return libby;
        }

        /// <summary>
        /// The prince: his Animator (and the given components), the body parts under CH_Ayr (the
        /// head mesh takes the skin's three materials), the bones Bip002 (empty) and the hair point.
        /// </summary>
        public static GameObject PrinceBody(GameObject parent, string name, string[] parts, params Type[] components)
        {
            GameObject ayr = Body(parent, name, components);
            GameObject body = Build.Node("CH_Ayr", ayr);
            foreach (string part in parts)
            {
                Build.Node(part, body, typeof(SkinnedMeshRenderer));
            }
            body.transform.Find("CH_Ayr_head").GetComponent<Renderer>().sharedMaterials = new[] { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
            Build.Node("Bip002", ayr);
            Build.Node("location_hair", ayr);
            return ayr;
        }

        /// <summary>The princess's mounts the hair, mask, necklace and wing go on, under the given bone.</summary>
        public static void Mounts(GameObject bone)
        {
            foreach (string point in new[] { "location_hair", "location_mask", "location_necklace", "location_wing" })
            {
                Build.Node(point, bone);
            }
        }

        static GameObject Body(GameObject parent, string name, Type[] components)
        {
            return Build.Node(name, parent, components.Prepend(typeof(Animator)).ToArray());
        }

        /// <summary>The turning arrow at the feet: its two renderers fade in and out.</summary>
        public static GameObject Arrow(GameObject parent)
        {
            GameObject arrow = Build.Node("general_PR_Arrow", parent);
            Build.Node("arrow1", arrow, typeof(MeshRenderer));
            Build.Node("arrow2", arrow, typeof(MeshRenderer));
            arrow.AddComponent<RotateTweenAni>();
            return arrow;
        }

        /// <summary>
        /// The items dropped on the body hit one of these, on the Player layer: head (masks,
        /// necklaces, hair), upper body and lower body.
        /// </summary>
        public static void BodyColliders(GameObject parent)
        {
            int layer = LayerMask.NameToLayer("Player");
            Collider(parent, "HeadCollider", new Vector3(0, 1.45f, 0), new Vector3(0.4f, 0.3f, 0.4f), layer);
            Collider(parent, "UpperCollider", new Vector3(0, 1.05f, 0), new Vector3(0.5f, 0.5f, 0.4f), layer);
            Collider(parent, "DownCollider", new Vector3(0, 0.4f, 0), new Vector3(0.6f, 0.8f, 0.4f), layer);
        }

        static void Collider(GameObject parent, string name, Vector3 at, Vector3 size, int layer)
        {
            GameObject go = Build.Node(name, parent);
            go.layer = layer;
            go.transform.localPosition = at;
            go.AddComponent<BoxCollider>().size = size;
        }
    }
}
