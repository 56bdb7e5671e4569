using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A walker in the city crowd: a figure with its shadow and name that walks, jumps, spins, shows a
/// random emotion and says something in a bubble.
/// </summary>
public class CityAvatar : BaseAvatar
{
    public UISprite shadow;
    public UISprite talkBg;
    public UILabel talkTxt;
    public UILabel nameTxt;

    private const float talkTime = 3f;

    public void Awake()
    {
        hideTalk();
        emotion.gameObject.SetActive(false);
    }

    public void showRandomEmotion()
    {
        Array faces = Enum.GetValues(typeof(Face));
        showEmotion((Face)faces.GetValue(UnityEngine.Random.Range(0, faces.Length)));
    }

    /// <summary>
    /// Walks to pos, facing its way, in time seconds, then stands and calls onEnd.
    /// </summary>
    public void showMoveTo(Vector2 pos, System.Action onEnd, float time)
    {
        if (pos.x != transform.localPosition.x)
        {
            changeDirect = pos.x > transform.localPosition.x ? Direct.right : Direct.left;
        }
        changeState = Action.walk;
        transform.DOLocalMove(new Vector3(pos.x, pos.y, transform.localPosition.z), time).OnComplete(() =>
        {
            changeState = Action.stand;
            if (onEnd != null)
            {
                onEnd();
            }
        });
    }

    public void showJump()
    {
        float y = model.transform.localPosition.y;
        DOTween.Sequence()
            .Append(model.transform.DOLocalMoveY(y + 30, 0.2f))
            .Append(model.transform.DOLocalMoveY(y, 0.2f));
    }

    /// <summary>
    /// Spins the figure round by angle degrees.
    /// </summary>
    public void showRound(float angle)
    {
        Transform t = model.transform;
        DOTween.To(() => 0f, a => t.localEulerAngles = new Vector3(0, a, 0), angle, 0.5f)
            .OnComplete(() => t.localEulerAngles = Vector3.zero);
    }

    /// <summary>
    /// Shows msg in a bubble over the head for a few seconds.
    /// </summary>
    public void showTalkMsg(string msg)
    {
        talkTxt.text = msg;
        talkBg.gameObject.SetActive(true);
        talkTxt.gameObject.SetActive(true);
        CancelInvoke("hideTalk");
        Invoke("hideTalk", talkTime);
    }

    void hideTalk()
    {
        talkBg.gameObject.SetActive(false);
        talkTxt.gameObject.SetActive(false);
    }
}
