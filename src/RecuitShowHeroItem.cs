using System;
using UnityEngine;

/// <summary>
/// A drawn hero on the recruit result: hidden until revealed, then its picture, name and, for a
/// hero not owned before, the new mark.
/// </summary>
public class RecuitShowHeroItem : BaseMonoBehaviour
{
    public HeroBox heroBox;
    public UILabel nameTxt;
    public UILabel newTxt;
    public GameObject lightSp;
    public hero_info _info;
    public bool isNew;

    public void showInfo(int uid)
    {
        _info = (hero_info)Cache.HeroList[uid];
        heroBox.gameObject.SetActive(false);
        nameTxt.gameObject.SetActive(false);
        newTxt.gameObject.SetActive(false);
        lightSp.SetActive(false);
    }

    /// <summary>
    /// Shows the hero at once.
    /// </summary>
    public void quickShow()
    {
        heroBox.show(_info.model, _info.appraise);
        nameTxt.gameObject.SetActive(true);
        nameTxt.text = ItemConstants.getColorNameByQuality(_info.name, _info.appraise);
        newTxt.gameObject.SetActive(isNew);
        newTxt.text = "NEW";
    }

    /// <summary>
    /// Shows the hero growing into place, with its light when light is set; then calls callback.
    /// </summary>
    public void showMovie(Action callback, bool light)
    {
        quickShow();
        lightSp.SetActive(light);
        TweenScale ts = MovieUtils.getComponent<TweenScale>(gameObject);
        ts.delay = 0f;
        ts.duration = 0.3f;
        ts.from = new Vector3(0.1f, 0.1f, 1f);
        ts.to = Vector3.one;
        ts.ResetToBeginning();
        ts.PlayForward();
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, delegate()
        {
            if (callback != null)
                callback();
        }, true);
    }
}
