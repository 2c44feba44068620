/*
 * Swaps renderer materials in place. MaterialReplace keeps an original and a replacement material
 * array for each listed Renderer and toggles between them. MaterialReplaceTarget fills that list
 * at Start with every child renderer that is not excluded, with all slots set to one target
 * material. ShaderEffect applies those replacements at Start, then drives the "_Rim" and "_Inside"
 * shader floats from curves on each fixed step, or ramps them in and out on request.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;
using Utils;

namespace TORVILOR
{
    /// <summary>
    /// 功能：换肤
    /// </summary>
    public class MaterialReplace : MonoBehaviour
    {
        [Serializable]
        public class RReplacementList : ReorderableList<Replacement>
        {
        }

        [Serializable]
        public class Replacement
        {
            public Renderer render;
            public Material[] replaceMaterial = new Material[0];
            public Material[] originMaterial = new Material[0];
        }

        public RReplacementList replacementList = new RReplacementList();

        protected virtual void Start()
        {
            foreach (var item in replacementList.List)
            {
                GameUtils.ASSERT(item.render != null, "Render null");
                // Records the materials in use at Start as the set that a later toggle restores.
                item.originMaterial = item.render.materials;
            }
        }

        public void ReplaceMaterial(int i)
        {
            // An index at or past the list count fails the assertion and the call returns.
            if (!GameUtils.ASSERT(i < replacementList.List.Count, "out of list"))
                return;

            int j = 0;
            var item = replacementList.List[i];

            item.render.materials = item.replaceMaterial;
            Debug.Log(item.render.gameObject.name + " changed");

            foreach (var mat in item.replaceMaterial)
            {
                // After the assignment, the arrays trade elements slot by slot, so the next call
                // assigns the former originals. Example: with origin [A] and replace [B], the
                // renderer gets B, the arrays become [B] and [A], and a second call restores A.
                GameUtils.Swap(ref item.originMaterial[j], ref item.replaceMaterial[j]);
                j += 1;
            }
        }

        /// <summary>
        /// Applies the same toggle as ReplaceMaterial to every entry.
        /// </summary>
        public void ReplaceAllMaterial()
        {
            foreach (var item in replacementList.List)
            {
                item.render.materials = item.replaceMaterial;
                Debug.Log(item.render.gameObject.name + " changed");

                int j = 0;

                foreach (var mat in item.replaceMaterial)
                {
                    GameUtils.Swap(ref item.originMaterial[j], ref item.replaceMaterial[j]);
                    j += 1;
                }
            }
        }
    }

    /// <summary>
    /// 替换材质，忽略部分
    /// </summary>
    public class MaterialReplaceTarget : MaterialReplace
    {
        public Material targetMaterial;
        public RGameObjectList notReplaceList = new RGameObjectList();

        protected override void Start()
        {
            GameUtils.ASSERT(targetMaterial != null, "TargetMaterial null");

            // Includes a Renderer on this GameObject itself as well as those on its descendants.
            var renderArray = GetComponentsInChildren<Renderer>();

            List<Renderer> listToCopy = new List<Renderer>();

            foreach (var item in renderArray)
            {
                // Exclusion is by GameObject, so every renderer on a listed object is skipped.
                if (!notReplaceList.List.Contains(item.gameObject))
                    listToCopy.Add(item);
            }

            int start = replacementList.List.Count;

            for (int i = 0; i < listToCopy.Count; i++)
            {
                // Entries are appended, so any replacements from the Inspector come first and
                // these indexes are offset by start against listToCopy.
                replacementList.List.Add(new Replacement());
                // One slot per material the renderer currently has, so meshes with several
                // materials are covered fully.
                replacementList.List[start + i].replaceMaterial = new Material[listToCopy[i].materials.Length];
            }

            int j = 0;
  
            foreach (var item in replacementList.List)
            {
                if (j < start)
                {
                    ++j;
                    continue;
                }
                // Example: with 2 Inspector entries and 3 kept renderers, start is 2, and entries
                // 2, 3 and 4 receive listToCopy[0], [1] and [2].
                item.render = listToCopy[j - start];
                for (int n = 0; n < item.replaceMaterial.Length;n++) {
                    item.replaceMaterial[n] = targetMaterial;
                }
                ++j;
            }

            // Runs last so the originals are also recorded for the newly filled entries.
            base.Start();
        }
    }

    /// <summary>
    /// 着色器效果
    /// </summary>
    public class ShaderEffect : MaterialReplaceTarget
    {
        public bool RimEffect;
        public float ShaderTime = 1.0f;
        public bool timeEffect = true;
        public AnimationCurve rimCurve;
        public AnimationCurve insideCurve;

        bool danceState = false;

        protected override void Start()
        {
            base.Start();
            // Applies the target material everywhere as soon as the list is built.
            ReplaceAllMaterial();
        }

        void FixedUpdate()
        {
            if (timeEffect)
            {
                foreach (var item in replacementList.List)
                {
                    foreach (var mat in item.render.materials)
                    {
                        // The first material without "_Rim" ends the whole step for this frame,
                        // leaving later materials unchanged.
                        if (!GameUtils.ASSERT(mat.HasProperty("_Rim"), "No rim property in", true))
                        {
                            return;
                        }
                        // A curve with no keys leaves its property untouched.
                        if (rimCurve.keys.Length > 0)
                        {
                            mat.SetFloat("_Rim", rimCurve.Evaluate(Time.fixedTime));
                        }
                        if (insideCurve.keys.Length > 0)
                        {
                            mat.SetFloat("_Inside", insideCurve.Evaluate(Time.fixedTime));
                        }
                    }
                }
            }
        }

        public void RegulateRim(bool show)
        {
            if (RimEffect)
            {
                if (show)
                {
                    if (danceState)
                        return;
                    // danceState blocks a second show ramp while already shown, and hide does
                    // nothing unless the ramp was shown.
                    danceState = true;
                    WJAction.runAction(gameObject, (time) =>
                     {
                         foreach (var item in replacementList.List)
                         {
                             foreach (var mat in item.render.materials)
                             {
                                 if (!GameUtils.ASSERT(mat.HasProperty("_Rim"), "No Rim property", true))
                                 {
                                     return;
                                 }
                                 // Over ShaderTime, _Rim rises to 1.2 and _Inside to 1; when
                                 // timeEffect is on, FixedUpdate also writes these properties.
                                 mat.SetFloat("_Rim", Mathf.Lerp(0, 1.2f, time));
                                 mat.SetFloat("_Inside", Mathf.Lerp(0, 1.0f, time));
                             }
                         }
                     }, ShaderTime);
                }
                else
                {
                    if (!danceState)
                        return;
                    danceState = false;

                    // Stops every WJAction on this GameObject, including an unfinished show ramp,
                    // before ramping both values back to 0.
                    WJAction.stopAllAction(gameObject);
                    WJAction.runAction(gameObject, (time) =>
                    {
                        foreach (var item in replacementList.List)
                        {
                            foreach (var mat in item.render.materials)
                            {
                                if (!GameUtils.ASSERT(mat.HasProperty("_Rim"), "no Rim Property out", true))
                                {
                                    return;
                                }
                                mat.SetFloat("_Rim", Mathf.Lerp(1.2f, 0f, time));
                                mat.SetFloat("_Inside", Mathf.Lerp(1.0f, 0.0f, time));
                            }
                        }
                    }, ShaderTime);
                }
            }
        }
    }
}
