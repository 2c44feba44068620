/*
 * Drives the princess character in a makeup scene. It sets up her animators, rotates her by
 * horizontal drag, and plays body and face animations. After animations end it re-bakes her mesh
 * colliders, and it pulses the face tip and circle tip highlights with DOTween. SuperAwake fixes
 * the order: base setup, then InitRole, then the two tip initialisers. Each initialiser ends by
 * calling its Stop method, which indexes all eight makeup types, so the dictionaries must be
 * filled first. Shared state includes the scene reference, two CustomAnimators on the same
 * Animator (the face one on layer 1) and the weight of layer 1, which the face methods toggle.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

namespace TORVILOR
{
    public class P013PrincessRole : PrincessRole
    {
        /// <summary>
        /// Scene component taken from the "PBase" object in InitRole; drag movement tells it to
        /// hide its arrow.
        /// </summary>
        protected P013Scene mCurScene;

        protected GameObject mPrincessRoot;

        protected GameObject mFaceTips;
        /// <summary>
        /// Second CustomAnimator on the same Animator, switched to layer 1 so face clips play over
        /// the body layer.
        /// </summary>
        public CustomAnimator mFaceCustomAnimator;

        /// <summary>
        /// Counts calls to IsNeedPlayChangeAni and is reset whenever that method returns true.
        /// </summary>
        protected int mChangeDressCount = 0;
        protected int mClickLibbyCount = 0;

        /// <summary>
        /// Current yaw in degrees; drag deltas are subtracted from it and it is not wrapped, so it
        /// can grow past 360 or below 0.
        /// </summary>
        protected float mRoleAngle = 180;

        /// <summary>
        /// Set when a drag reports movement, so a release without movement counts as a tap.
        /// </summary>
        protected bool isMoved = false;

        protected Dictionary<string, Material> mTipsMaterials = new Dictionary<string, Material>();
        protected GameObject mCircleTips;

        /// <summary>
        /// Maps each makeup type to its circle tip object; Lipcolor and Lipgloss point at the same
        /// LipstickCircle object.
        /// </summary>
        protected Dictionary<E_MakeUpType, GameObject> mMakeUpCircleTipDic;
        /// <summary>
        /// Maps each makeup type to the tip materials on the face; Lipcolor and Lipgloss share one
        /// list instance.
        /// </summary>
        protected Dictionary<E_MakeUpType, List<Material>> mTipsMaterialDic;

        protected Sequence mTipTweenSequence;
        protected Sequence mCircleTipTweenSequence;

        protected override void SuperAwake()
        {
            base.SuperAwake();

            this.InitRole();

            this.InitMakeUpTip();
            this.InitMakeUpCircleTip();
        }

        protected override void SuperStart()
        {
            base.SuperStart();
        }

        protected override void SuperDestroy()
        {
            base.SuperDestroy();

            // Saving runs after the base teardown, as the last step of destruction.
            this.SaveMakeUp();
        }

        protected void InitRole()
        {
            mCurScene = GameObject.Find("PBase").GetComponent<P013Scene>();

            mAnimator = this.gameObject.GetComponent<Animator>();
            // The PrincessMakeUp controller is loaded at runtime, replacing any controller set on
            // the Animator in the scene.
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrincessMakeUp");
            mCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
            mFaceCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
            mFaceCustomAnimator.currentLayer = 1;

            // Bakes colliders once at start so the first raycasts match the initial pose.
            this.RefresnRoleMeshCollider();

            mPrincessRoot = transform.parent.gameObject;

            mCircleTips = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "CircleTips");


            // The drag handler sits on the parent root, so touches anywhere under it start the
            // rotate/tap logic below.
            DragObject _dragObject = mPrincessRoot.AddComponent<DragObject>();

            _dragObject.CanDragMove = false;
            _dragObject.NoTouchEffect = true;
            _dragObject.haveGoBack = false;

            _dragObject.OnTouchBegin += OnDragPrincessRootBegin;
            _dragObject.OnMoving += OnDragPrincessRootMoving;
            _dragObject.OnTouchEnd += OnDragPrincessRootEnd;
        }

        protected void InitMakeUpTip()
        {
            mTipsMaterialDic = new Dictionary<E_MakeUpType, List<Material>>();

            List<Material> _materials = new List<Material>();
            // Renderer.material gives each renderer its own material instance, so fading one tip
            // leaves other objects that share the asset unchanged.
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyebrow_r_tip").GetComponent<Renderer>().material);
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyebrow_l_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Eyebrow, _materials);

            _materials = new List<Material>();
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyeline_r_tip").GetComponent<Renderer>().material);
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyeline_l_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Eyeline, _materials);

            _materials = new List<Material>();
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyeshadow_r_tip").GetComponent<Renderer>().material);
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyeshadow_l_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Eyeshadow, _materials);

            _materials = new List<Material>();
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyelash_r_tip").GetComponent<Renderer>().material);
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyelash_l_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Eyelash, _materials);

            _materials = new List<Material>();
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Blusher_r_tip").GetComponent<Renderer>().material);
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Blusher_l_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Blusher, _materials);

            _materials = new List<Material>();
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Facepaint_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Facepaint, _materials);

            _materials = new List<Material>();
            _materials.Add(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Lipstick_tip").GetComponent<Renderer>().material);
            mTipsMaterialDic.Add(E_MakeUpType.Lipcolor, _materials);
            // Both lip types reuse the same list, so a tip for either one pulses the single
            // Lipstick_tip material.
            mTipsMaterialDic.Add(E_MakeUpType.Lipgloss, _materials);

            // Starts every tip fully transparent; this must follow the eight Add calls because
            // StopFaceTips looks up every type.
            StopFaceTips();
        }

        protected void InitMakeUpCircleTip()
        {
            mMakeUpCircleTipDic = new Dictionary<E_MakeUpType, GameObject>();

            GameObject _pointRoot = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "CircleTips");

            mMakeUpCircleTipDic.Add(E_MakeUpType.Eyebrow, WJUtils.FindGameObjectByName(_pointRoot, "EyebrowCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Eyeline, WJUtils.FindGameObjectByName(_pointRoot, "EyelineCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Eyelash, WJUtils.FindGameObjectByName(_pointRoot, "EyelashCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Eyeshadow, WJUtils.FindGameObjectByName(_pointRoot, "EyeshadowCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Blusher, WJUtils.FindGameObjectByName(_pointRoot, "BlusherCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Facepaint, WJUtils.FindGameObjectByName(_pointRoot, "FacepaintCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Lipcolor, WJUtils.FindGameObjectByName(_pointRoot, "LipstickCircle"));
            mMakeUpCircleTipDic.Add(E_MakeUpType.Lipgloss, WJUtils.FindGameObjectByName(_pointRoot, "LipstickCircle"));

            // Hides every circle on start; needs all eight keys added above.
            this.StopCicleTips();
        }

        protected bool OnDragPrincessRootBegin(DragObject sender)
        {
            // A new touch starts as a possible tap until OnDragPrincessRootMoving sees motion.
            isMoved = false;

            return false;
        }

        protected bool OnDragPrincessRootMoving(DragObject sender, Vector2 delta)
        {
            mCurScene.ArrowHide();
            isMoved = true;

            // Clamping limits one move event to 60 pixels, so the yaw changes by at most 15
            // degrees per event. For example, a delta.x of 100 clamps to 60 and turns 180 into
            // 165.
            delta.x = Mathf.Clamp(delta.x, -60f, 60f);

            mRoleAngle -= delta.x / 4;



            // Kills the previous rotation tween by its transform id so two tweens never fight over
            // the rotation; false means it is not snapped to its end value.
            DOTween.Kill(base.gameObject.transform, false);

            // Each move restarts a 0.15 second ease toward the new yaw, which smooths fast drags.
            base.gameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0f, mRoleAngle, 0f), .15f)
                .SetId(base.gameObject.transform);

            return false;
        }

        protected bool OnDragPrincessRootEnd(DragObject sender)
        {
            if (!isMoved)
            {
                // A tap on the character without dragging triggers a random makeup animation.
                this.PlayRandomMakeUpAni();
            }

            return false;
        }


        public void ClickOkRandomAni()
        {
            int _index = WJUtils.RandomInt(4) + 1;

            // Plays the state chosen from WJUtils.RandomInt(4) plus 1, then state 101 when that
            // clip ends, then re-bakes the colliders once the second clip ends. Unlike
            // PlayRandomMakeUpAni, it does not check first whether the idle clip is playing.
            mCustomAnimator.PlayAnimation("MakeUp", _index, (aniEndSender) => { mCustomAnimator.PlayAnimation("MakeUp", 101, (aniEndSender1) => { this.RefresnRoleMeshCollider(); }); });
        }

        public void PlayRandomTakePhotoAni()
        {
            // Photo poses are numbered from 301; the random draw is added to that base before the
            // return to state 101.
            int _index = WJUtils.RandomInt(6) + 301;
            mCustomAnimator.PlayAnimation("MakeUp", _index, (aniEndSender) => {
                mCustomAnimator.PlayAnimation("MakeUp", 101, (aniEndSender1) => {
                });
            });
        }

        public void PlayRandomMakeUpAni()
        {
            int _index = WJUtils.RandomInt(4) + 1;
            // Only starts when layer 0 is in the idle clip, so taps during another animation are
            // ignored.
            if (mCustomAnimator.IsPlaying("princess_idle", 0))
            {
                mCustomAnimator.PlayAnimation("MakeUp", _index, (aniEndSender) => { mCustomAnimator.PlayAnimation("MakeUp", 101, (aniEndSender1) => { this.RefresnRoleMeshCollider(); }); });
            }
        }

        public void PlayIdleAni()
        {
            // Turning layer 1 weight to 0 removes any face clip influence before returning to
            // idle.
            mAnimator.SetLayerWeight(1, 0f);

            // Skips the restart when idle is already playing, so the idle loop is not interrupted.
            if (!mCustomAnimator.IsPlaying("princess_idle", 0))
            {
                mCustomAnimator.PlayAnimation("MakeUp", 101, (aniEndSender1) => { this.RefresnRoleMeshCollider(); });
            }
        }

        public void PlayCloseEyeAni()
        {
            mAnimator.SetLayerWeight(1, 1f);

            // Face state 1 plays first, then state 3 holds once it ends; colliders are baked at
            // that switch, not after state 3.
            mFaceCustomAnimator.PlayAnimation("Face", 1, (aniEndSender) => { mFaceCustomAnimator.PlayAnimation("Face", 3, null); this.RefresnRoleMeshCollider(); });
        }

        public void PlayOpenEyeAni(ED_Void callBack)
        {
            mAnimator.SetLayerWeight(1, 1f);

            // Face state 2 plays, then state 101; the caller's callback runs before layer 1 is
            // turned off and the colliders are re-baked.
            mFaceCustomAnimator.PlayAnimation("Face", 2, (aniEndSender) => {
                UnityEngine.Debug.Log("<color=yellow>    ################################ 睁眼回调</color>");
                mFaceCustomAnimator.PlayAnimation("Face", 101, null);

                if (callBack != null)
                {
                    callBack();
                }

                mAnimator.SetLayerWeight(1, 0f);
                this.RefresnRoleMeshCollider();
            });
        }

        public void PlayEyelashAni()
        {
            mAnimator.SetLayerWeight(1, 1f);

            // Uses the same face state 2 as opening the eyes but leaves layer 1 at full weight
            // afterwards.
            mFaceCustomAnimator.PlayAnimation("Face", 2, (aniEndSender) => { this.RefresnRoleMeshCollider(); });
        }

        public void RefresnRoleMeshCollider()
        {
            // Walks the eight makeup types by their numeric values 0 to 7, so each of those values
            // must have a list in mMakeUpElements.
            for (int i = 0; i < 8; i++)
            {
                List<MakeUpElement> _makeUpElementList = mMakeUpElements[(E_MakeUpType)i];
                for (int j = 0; j < _makeUpElementList.Count; j++)
                {
                    GameObject _element = _makeUpElementList[j].target;

                    MeshCollider _targetMeshCollider = _element.GetComponent<MeshCollider>();
                    SkinnedMeshRenderer _sourceSkinnedMeshRenderer = _element.GetComponent<SkinnedMeshRenderer>();

                    // Each call bakes a new Mesh from the skinned pose into the MeshCollider, so
                    // raycasts hit the face as currently animated.
                    Mesh _freezeMesh = new Mesh();
                    _sourceSkinnedMeshRenderer.BakeMesh(_freezeMesh);

                    _targetMeshCollider.sharedMesh = _freezeMesh;
                }
            }
        }

        public bool IsNeedPlayChangeAni()
        {
            this.mChangeDressCount++;

            // With the threshold at 0, every call passes this test, resets the counter and returns
            // true.
            if (this.mChangeDressCount >= 0)
            {
                this.mChangeDressCount = 0;
                return true;
            }

            return false;
        }

        public void PlayFaceTips(E_MakeUpType makeUpType, string makeUpKey)
        {
            List<Material> _materials = mTipsMaterialDic[makeUpType];
            for (int i = 0; i < _materials.Count; i++)
            {
                Material _material = _materials[i];

                // The texture for the tip comes from the template's resource name, so the
                // highlight shows the chosen item.
                string _resName = DressupTemplate.Tem(makeUpKey).ResName;

                _material.SetTexture("_MainTex", Resources.Load<Texture>(_resName));

                // One looping sequence is made per material, and the field keeps only the last.
                // StopFaceTips ends them all through the shared "TipAnimation" id.
                mTipTweenSequence = DOTween.Sequence();
                // One loop fades to half alpha over 0.8 s and holds 0.8 s, then fades out and
                // holds, three times, for 9.6 s in total.
                mTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, .5f), .8f));
                mTipTweenSequence.AppendInterval(.8f);
                mTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 0f), .8f));
                mTipTweenSequence.AppendInterval(.8f);
                mTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, .5f), .8f));
                mTipTweenSequence.AppendInterval(.8f);
                mTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 0f), .8f));
                mTipTweenSequence.AppendInterval(.8f);
                mTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, .5f), .8f));
                mTipTweenSequence.AppendInterval(.8f);
                mTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 0f), .8f));
                mTipTweenSequence.AppendInterval(.8f);
                // SetLoops(-1) repeats forever until killed by id.
                mTipTweenSequence.SetLoops(-1);
                mTipTweenSequence.SetId("TipAnimation");
            }
        }

        public void StopFaceTips()
        {
            // Killing without completion leaves colors mid-fade, so the loop below forces every
            // tip material back to alpha 0.
            DOTween.Kill("TipAnimation", false);

            for (int i = 0; i < 8; i++)
            {
                E_MakeUpType _makeUpType = (E_MakeUpType)i;
                List<Material> _materials = mTipsMaterialDic[_makeUpType];

                for (int j = 0; j < _materials.Count; j++)
                {
                    _materials[j].color = new Color(1f, 1f, 1f, 0f);
                }
            }
        }

        public void PlayCircleTips(E_MakeUpType makeUpType)
        {
            // Clearing first keeps at most one circle tip visible and pulsing at a time.
            this.StopCicleTips();

            GameObject _pointRoot = mMakeUpCircleTipDic[makeUpType];
            _pointRoot.gameObject.SetActive(true);
            // Every renderer under the chosen circle gets its own pulse; Renderer.material gives
            // each renderer its own material instance.
            Renderer[] _renderers = _pointRoot.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < _renderers.Length; i++)
            {
                Material _material = _renderers[i].material;
                // Same pattern as the face tips at full alpha. Cleanup kills these through the
                // "CircleTipAnimation" id in StopCicleTips, not through the stored sequence.
                mCircleTipTweenSequence = DOTween.Sequence();
                mCircleTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 1f), .8f));
                mCircleTipTweenSequence.AppendInterval(.8f);
                mCircleTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 0f), .8f));
                mCircleTipTweenSequence.AppendInterval(.8f);
                mCircleTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 1f), .8f));
                mCircleTipTweenSequence.AppendInterval(.8f);
                mCircleTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 0f), .8f));
                mCircleTipTweenSequence.AppendInterval(.8f);
                mCircleTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 1f), .8f));
                mCircleTipTweenSequence.AppendInterval(.8f);
                mCircleTipTweenSequence.Append(_material.DOColor(new Color(1f, 1f, 1f, 0f), .8f));
                mCircleTipTweenSequence.AppendInterval(.8f);
                mCircleTipTweenSequence.SetLoops(-1);
                mCircleTipTweenSequence.SetId("CircleTipAnimation");
            }
        }

        public void StopCicleTips()
        {
            // Ends all circle pulses at once through their shared id, whatever tip started them.
            DOTween.Kill("CircleTipAnimation", false);

            for (int i = 0; i < 8; i++)
            {
                E_MakeUpType _makeUpType = (E_MakeUpType)i;
                GameObject _pointRoot = mMakeUpCircleTipDic[_makeUpType];
                // Deactivates each circle object. The shared LipstickCircle is simply found
                // inactive on its second lookup.
                if (_pointRoot.gameObject.activeSelf) _pointRoot.gameObject.SetActive(false);
            }
        }

        public void SetCircleTipsEnable(bool _enable)
        {
            // Toggles the whole CircleTips root, separately from the per-type activation in
            // PlayCircleTips and StopCicleTips.
            mCircleTips.SetActive(_enable);
        }

        public bool IsNeedPlaySound()
        {
            this.mClickLibbyCount++;

            // Returns true on every third call: calls one and two return false, call three returns
            // true and resets the count.
            if (this.mClickLibbyCount >= 3)
            {
                this.mClickLibbyCount = 0;
                return true;
            }

            return false;
        }


        #region 混音测试

        public void OnPlayEffect()
        {

        }

        public void OnStopEffect()
        {

        }

        #endregion
    }
}
