/*
 * Plays a tiled loading screen. Child tiles are grouped into six columns. Show turns the columns
 * face-on one after another and then bounces the logo. Hide first lifts the logo away and then
 * turns the columns edge-on again. Column starts are spaced maxTime apart by scheduled callbacks,
 * tiles within a column are spaced minTime apart, and each tile turns in 1 / speed seconds. The
 * caller's callback is passed only to column 6 and is run from the tile named "item_6_2", so that
 * tile decides when Show or Hide reports completion.
 */
using System.Collections.Generic;
using DG.Tweening;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

public class LoadingTexContainer : MonoBehaviour
{
    [Header("列之间的时间间隔")]
    public float maxTime = 0.5f;

    [Header("格子之间的时间间隔")]
    public float minTime = 0.1f;

    [Header("格子转动的速度")]
    public float speed = 1;
    
    public bool useAnimationCurve;
    public AnimationCurve animationCurve;
    public List<LoadingTexOne> texList;
    public RawImage logo;
    protected GameObject bgParticle;

    /// <summary>
    /// Maps a column number (VNum, 1 to 6) to its tiles in child order. It is filled in Start, so
    /// Show and Hide only work once Start has run, because texDic[index] needs the keys.
    /// </summary>
    public Dictionary<int, List<LoadingTexOne>> texDic = new Dictionary<int, List<LoadingTexOne>>();

    void Start()
    {
        texList = new List<LoadingTexOne>();
        for (int i = 1; i < 7; i++)
        {
            texList = new List<LoadingTexOne>();

            texDic.Add(i, texList);
        }
        // A child with no LoadingTexOne is skipped. A child whose VNum lies outside 1 to 6 makes
        // the dictionary lookup throw.
        for (int i = 0; i < transform.childCount; i++)
        {
            LoadingTexOne p = transform.GetChild(i).GetComponent<LoadingTexOne>();
            if (p)
            {
                texDic[p.VNum].Add(p);
            }
        }

        // The background particles are parented to the logo and started at once; LogoHide later
        // destroys this object.
        bgParticle = Common.ShowParticles("UI/Loading/gfx111_loading", logo.gameObject).gameObject;

        bgParticle.GetComponent<ParticleSystem>().Play();

        // Picks the Chinese or English logo texture from the game language check.
        var path = TORVILOR.GameUtils.IsChinese() ? "logo_cn" : "logo_eng";
        logo.texture = Resources.Load<Texture>("Entities/Items/Texture/" + path);
    }


    protected void AddParticles()
    {
        bgParticle.GetComponent<ParticleSystem>().Play();
    }

    public void RotateImageHide(int index, ED_Void callback = null)
    {
        // Columns 1 to 4 turn to -90 degrees about Y and columns 5 and 6 turn to +90, so the two
        // sides turn in opposite directions.
        int isLeft = 1;
        if (index <= 4)
        {
            isLeft = -1;
        }


        List<LoadingTexOne> list = texDic[index];
        for (int i = 0; i < list.Count; i++)
        {
            LoadingTexOne item = list[i];

            // Tile i is started through an action delayed by minTime * i, and the rotation is set
            // up in its overCall. For example, with minTime 0.1 the third tile (i = 2) starts 0.2
            // s after the first.
            var action = WJAction.runAction(item.gameObject, null, minTime * i);

            action.overCall += delegate
            {
                var t = action.gameObject.transform.DOLocalRotate(new Vector3(0, 90 * isLeft, 0), 1 / speed);

                if (useAnimationCurve)
                {
                    t.SetEase(animationCurve);
                }

                // The callback is scheduled 1 / speed after the tile named "item_6_2" begins
                // turning, which is when its turn ends. In a column without that tile the callback
                // is never run.
                if (action.gameObject.name == "item_6_2")
                {
                    Schedule.scheduleOnce(action.gameObject, f =>
                    {
                        if (callback != null)
                        {
                            callback();
                        }
                    }, 1 / speed);
                }
            };
        }
    }

    public void RotateImageShow(int index, ED_Void callback = null)
    {
        List<LoadingTexOne> list = texDic[index];
        for (int i = 0; i < list.Count; i++)
        {
            LoadingTexOne item = list[i];

            var action = WJAction.runAction(item.gameObject, null, minTime * i);

            action.overCall += delegate
            {
                // Turning back to 0 degrees faces the tile forward again; LoadingTexOne starts
                // tiles at 90 degrees.
                var t = action.gameObject.transform.DOLocalRotate(new Vector3(0, 0, 0), 1 / speed);

                if (useAnimationCurve)
                {
                    t.SetEase(animationCurve);
                }

                // Waits 0.1 s after this tile's turn ends before the logo moves, and LogoShow
                // calls back 0.7 s later. With speed 1 that is 1.8 s after the tile starts
                // turning.
                if (action.gameObject.name == "item_6_2")
                {
                    Schedule.scheduleOnce(action.gameObject, delegate(float a)
                    {
                        LogoShow(callback);
                    }, 1 / speed + 0.1f);
                }
            };
        }
    }

    /// <summary>
    /// With maxTime 0.5, columns 1 to 6 start at 0, 0.5, 1.0, 1.5, 2.0 and 2.5 s. Only column 6
    /// carries the caller's callback.
    /// </summary>
    public void Show(ED_Void callBack)
    {
        RotateImageShow(1);

        Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageShow(2); }, maxTime);

        Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageShow(3); }, maxTime * 2);

        Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageShow(4); }, maxTime * 3);

        Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageShow(5); }, maxTime * 4);

        Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageShow(6, callBack); }, maxTime * 5);
    }

    public void Hide(ED_Void callBack)
    {
        Debug.Log("ppff loading 1#");
        // The tiles start turning only from LogoHide's callback, which runs 0.65 s after the logo
        // starts moving.
        LogoHide(delegate
        {
            Debug.Log("ppff loading 5#");
            RotateImageHide(1);

            Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageHide(2); }, maxTime);

            Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageHide(3); }, maxTime * 2);

            Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageHide(4); }, maxTime * 3);

            Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageHide(5); }, maxTime * 4);

            Schedule.scheduleOnce(gameObject, delegate(float a) { RotateImageHide(6, callBack); }, maxTime * 5);
        });
    }

    protected void LogoShow(ED_Void callback)
    {
        var rect = logo.GetComponent<RectTransform>();
        // Slides the logo to the centre in 0.4 s, then eases it up to y 200 in 0.2 s. The callback
        // is timed on its own at 0.7 s, after both tweens (0.6 s in total) have ended.
        DOTween.To(() => { return rect.anchoredPosition; }, an => { rect.anchoredPosition = an; }, Vector2.zero, 0.4f)
            .SetEase(Ease.OutSine)
            .OnComplete(delegate
            {
                DOTween.To(() => { return rect.anchoredPosition; }, an => { rect.anchoredPosition = an; },
                        new Vector2(0, 200), 0.2f).SetEase(Ease.InSine)
                    .OnComplete(delegate { });
            });

        Schedule.scheduleOnce(gameObject, delegate(float a)
        {
            if (callback != null)
            {
                callback();
            }
        }, 0.7f);
    }

    protected void LogoHide(ED_Void callback = null)
    {
        Debug.Log("ppff loading 2#");
        var rect = logo.GetComponent<RectTransform>();

        // Removes the background particles and kills tweens that target the logo transform before
        // the logo is moved again.
        Destroy(bgParticle);

        DOTween.Kill(logo.transform, false);
        
        Debug.Log("ppff loading 6#");
        // Follows the same centre-then-rise path as LogoShow, but to y 600 over 0.2 + 0.4 s. The
        // callback at 0.65 s lands just after both tweens end.
        DOTween.To(() => { return rect.anchoredPosition; }, an => { rect.anchoredPosition = an; }, Vector2.zero, 0.2f)
            .SetEase(Ease.OutSine).OnComplete(delegate
            {
                Debug.Log("ppff loading 7#");
                DOTween.To(() => { return rect.anchoredPosition; }, an => { rect.anchoredPosition = an; },
                        new Vector2(0, 600), 0.4f).SetEase(Ease.InSine)
                    .OnComplete(delegate { Debug.Log("ppff loading 3#"); });
            });

        Schedule.scheduleOnce(gameObject, delegate(float a)
        {
            Debug.Log("ppff loading 4#");
            if (callback != null)
            {
                callback();
            }
        }, 0.65f);
    }
}
