/*
 * Heart-themed progress bar built on a Slider. ChangeValue moves a trailing particle, replays the
 * crown and heart timelines, and tweens the slider to the new value. The first tween to end above
 * 0.99 fires fullFinish and the end particles. Every finished tween also calls AddValue, asks the
 * PBase object to query the current page, and promotes AppraiseStart from -2 or -3 to 2 or 3,
 * which LoadingScene checks before its rating prompt.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TORVILOR;

namespace TORVILOR{
public class HeartProgressBar : MonoBehaviour{
    public Vector3                      initPos                              = new Vector3(0,-61,0);       // 初始位置
    protected Slider                    mProgressBar;                                                          // 进度条
    protected float                     mWillProgressValue ;                                                   // 将要到达的值
    protected bool                      hasSoundPlayed                       = false;
    public ED_Void                      fullFinish;
    public bool                         NeedPlaySound                        = true;                           // 是否需要播放完满时的声音
    public ED_Void                      AddValue;
    public GameObject                   idleParticle ;                                                         // 框闲置状态粒子特效
    public Vector3                      idleParticlePos = Vector3.zero;                                        // 框闲置状态粒子特效位置
    public bool                         isPlayEndParticles ;                                                   // 当满框时，是否播放满特效
    protected float                     unitLong = 31.45f ;                                                    //  每组粒子所走的长度
    protected float                     leftX;
    protected TimelineManager           crownTimeline;                                                         // 王冠
    protected TimelineManager           heartTimeline;                                                         // 爱心
    protected PlayProgressBarParticles  mPlayProgressBarParticles ;                                            // 播放进度条所有效果
    protected ParticleSystem            endParticle , endParticle02;                                           // 满框时的粒子特效
    protected GameObject                mCrownImage ,mHeartImage;                                                                   // 王冠图片



    /// <summary>
    /// Reuses a bar already under uiRoot, found by the name Unity gives instantiated clones, so
    /// repeated calls return one bar. Either way, isPlayEndParticles is set.
    /// </summary>
    public static HeartProgressBar AddHeartProgressBar(GameObject uiRoot , bool _isPlayEndParticles = true ){
        HeartProgressBar res = WJUtils.FindComponent<HeartProgressBar>(uiRoot ,"HeartProgressBar(Clone)");
        if(res){
            res.isPlayEndParticles = _isPlayEndParticles ;
            return res ;
        }
        GameObject mPrefabHeartProgressBar = WJUtils.InstantiatePrefab("UI/HeartProgressBar" ,uiRoot);
        mPrefabHeartProgressBar.GetComponent<HeartProgressBar>().isPlayEndParticles = _isPlayEndParticles ;
        return mPrefabHeartProgressBar.GetComponent<HeartProgressBar>();
    }

    void Awake(){
        Init();
        
        mCrownImage = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "program_bg_a");
        mHeartImage = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "program_bg_b");
        mPlayProgressBarParticles = gameObject.AddComponent<PlayProgressBarParticles>();
        crownTimeline = WJUtils.FindComponent<TimelineManager>(gameObject ,"program_bg_a" );
        heartTimeline = WJUtils.FindComponent<TimelineManager>(gameObject ,"program_bg_b" );
        endParticle =WJUtils.FindComponent<ParticleSystem>(gameObject ,"gfx103_profull(3)");
        endParticle02 =WJUtils.FindComponent<ParticleSystem>(gameObject ,"gfx103_profull");
    }

    public void Init(params object[] parmas){
        if(PBase.IsIphoneXSeries()){
            // The offset is added to the field itself, so each Init call on such a device shifts
            // the bar another 50 units.
            initPos +=new Vector3(50 , 0 ,0);
        }
        GetComponent<RectTransform>().anchoredPosition3D = initPos;
        mProgressBar = WJUtils.FindComponent<Slider>(gameObject, "program_bg");
        mProgressBar.value = 0;     // 设置为0
        mWillProgressValue = 0;
    }

    protected void PlayEffect(float value ){
        // The idle particle is spawned in a stopped state, and only while the bar is empty and no
        // particle exists yet.
        if (mProgressBar.value == 0 && idleParticle == null){
            idleParticle = Common.ShowParticles("Particles/general/gfx102_program", gameObject).gameObject;
            idleParticle.GetComponent<ParticleSystem>().Stop();
            idleParticle.transform.localPosition = idleParticlePos;
        }
        if(idleParticle != null ){
            // Value 0.5 gives 4, so the particle slides 4 × 31.45 = 125.8 units up from
            // idleParticlePos over 0.3 seconds. Values at or below 0.1 leave it in place.
            float particlePos = (value-0.1f) * 10;
            if(particlePos >0 ){
                Vector3 endPos = idleParticlePos + new Vector3(0,particlePos*unitLong,0) ;
                DOTween.To(() =>  idleParticle.transform.localPosition, an => idleParticle.transform.localPosition =an, endPos, 0.3f);
            }
        }
        // Above 0.95 the particle is destroyed. Below that, it starts playing once the value
        // passes 0.095.
        if(value>0.95f)
        Destroy(idleParticle);
        if(value > 0.095f  && idleParticle != null &&  !idleParticle.GetComponent<ParticleSystem>().isPlaying){
            idleParticle.GetComponent<ParticleSystem>().Play();
        }
    }

    public float GetCurProgressBarValue(){
        // Mid-tween this is the interpolated value, not the last target.
        return mProgressBar.value;
    }

    /// <summary>
    /// PlayEffect gets the target value rather than the slider's current one, so the particle moves
    /// alongside the 0.3-second OutExpo tween.
    /// </summary>
    public void ChangeValue(float newValue){  // 设置进度条的值
        // 粒子效果
        PlayEffect(newValue);

        // Each timeline plays its one-shot get-heart clip first, then loops its idle clip once
        // that finishes.
        crownTimeline.PlayTimeline("program_bg_a_getheartTimeline"  , (a)=>{
            crownTimeline.PlayTimeline("program_bg_aTimeline" , null , UnityEngine.Playables.DirectorWrapMode.Loop);
        });
        heartTimeline.PlayTimeline("program_bg_b_getheartTimeline" , (a)=>{
            heartTimeline.PlayTimeline("program_bg_bTimeline" , null , UnityEngine.Playables.DirectorWrapMode.Loop);
        });
        Tween tween = DOTween.To(()=> mProgressBar.value , value => mProgressBar.value =value ,newValue , 0.3f);
        tween.SetEase(Ease.OutExpo);
        tween.OnComplete(()=>{
            // Nothing in this class resets hasSoundPlayed, so the full sequence fires at most once
            // per instance.
            if(mProgressBar.value > 0.99f && !hasSoundPlayed){
                if(fullFinish != null){
                    fullFinish();
                }
                hasSoundPlayed = true ;                 // 满后喷粒子   
                // Only the next call depends on isPlayEndParticles. The two end particles and the
                // shot effect play regardless.
                if(isPlayEndParticles)
                mPlayProgressBarParticles.PlayFullParitcles() ; // 满后粒子
                endParticle.Play();
                endParticle02.Play();
                Common.ShowParticles("Particles/general/gfx105_shot", gameObject);
            }
            // Runs after every completed tween, whether the bar is full or not.
            if(AddValue !=null){
                AddValue();
            }
            // GameObject.Find returns null when no PBase object exists, so GetComponent is only
            // called when the object is found.
            GameObject pBaseObj = GameObject.Find("PBase");
            PBase pBase = pBaseObj != null ? pBaseObj.GetComponent<PBase>() : null;
            if(pBase != null){
                pBase.QueryCurrentPage();
            }
            AppraiseStart();
            
        }).OnStart(()=>{
            if(NeedPlaySound){
                Common.PlaySoundEffect("Common:progressComplete");    // 粒子进度的声音
            }
        });
    }

    protected void AppraiseStart(){
        // Only -2 and -3 change; any other value is left as it is.
        if(GameProgressData.AppraiseStart == -2){
            GameProgressData.AppraiseStart = 2;
        }else if(GameProgressData.AppraiseStart == -3){
            GameProgressData.AppraiseStart = 3;
        }
    }
    

    public void SetCrownAndHeartActiveFalse(){   // 设置王冠和爱心的值
        // Relies on the references cached in Awake.
        mCrownImage.gameObject.SetActive(false);
        mHeartImage.gameObject.SetActive(false);
        endParticle.gameObject.SetActive(false);
        endParticle02.gameObject.SetActive(false);
    }
}
}
