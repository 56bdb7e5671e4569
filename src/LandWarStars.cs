/*
 * Twinkles one star at a time: after a random wait a random star fades in, fades out, hides and
 * starts the next wait, looping while isShow stays true. hideStar ends the loop by clearing isShow
 * and killing every tween bound to this object or to a star.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class LandWarStars : BaseMonoBehaviour
{
    public List<UISprite> starList;

    /// <summary>
    /// Read when each twinkle ends, so clearing it stops the loop after the current star.
    /// </summary>
    private bool isShow;

    void Awake()
    {
        hideStar();
    }

    public void showStar(int type = 1)
    {
        // A chain already running is stopped first, so only one twinkle is in flight.
        hideStar();
        //四区的领地战,只有五颗星不显示
        if (type == 0)
        {
            starList.RemoveAt(5);
        }

        isShow = true;

        starPlay();
    }

    public void hideStar()
    {
        isShow = false;
        DOTween.Kill(gameObject);
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].gameObject.SetActive(false);
            DOTween.Kill(starList[i].gameObject);
        }
    }
    void starPlay()
    {
        if (isShow)
        {
            // Waits 0 to 3 seconds; hideStar kills the wait and the star's fades by their targets,
            // so the chain stops.
            MovieUtils.delayCall(gameObject, Random.Range(0f, 3f), () =>
            {
                UISprite star = starList[Random.Range(0, starList.Count)];
                starLight(star);
            });
        }
    }


    void starLight(UISprite star)
    {
        if (star == null)
        {
            return;
        }
        star.gameObject.SetActive(true);

        DOTween.ToAlpha(() => { return star.color; }, x => { star.color = x; }, 1f, 0.5f).SetTarget(star.gameObject).OnComplete(() =>
        {
            DOTween.ToAlpha(() => { return star.color; }, x => { star.color = x; }, 0f, 0.5f).SetTarget(star.gameObject).OnComplete(() =>
            {
                // A destroyed star fails this Unity null test, which ends the chain instead of
                // touching a dead object.
                if (star)
                {
                    star.gameObject.SetActive(false);
                    starPlay();
                }
            });
        });
    }

    /// <summary>
    /// Kills the pending wait, which is bound to this object, so its callback never runs after
    /// destruction.
    /// </summary>
    public void OnDestroy()
    {
        DOTween.Kill(gameObject);
    }
}
