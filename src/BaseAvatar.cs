using System.Collections;
using UnityEngine;

/// <summary>
/// A figure on screen: a hero's or monster's model that stands or walks, looks left or right,
/// and shows an emotion bubble over its head.
/// </summary>
public class BaseAvatar : BaseMonoBehaviour
{
    public enum Action
    {
        stand,
        walk
    }

    public enum Direct
    {
        left = 0,
        right = 1,
        Left = 0,
        Right = 1
    }

    public enum Face
    {
        Exclamationmark,
        Questionmark,
        Love,
        dian
    }

    public UISprite model;
    public UISprite emotion;
    public string mod;

    private Action state = Action.stand;
    private Direct direct = Direct.left;

    /// <summary>
    /// Shows the model of a hero or monster (its model name) in the current action.
    /// </summary>
    public void show(string mod)
    {
        this.mod = mod;
        gameObject.SetActive(true);
        showModel();
    }

    /// <summary>
    /// Sets the action and plays it from its start.
    /// </summary>
    public Action State
    {
        get { return state; }
        set
        {
            state = value;
            showModel();
        }
    }

    /// <summary>
    /// Switches to another action; the same action goes on as it is.
    /// </summary>
    public Action changeState
    {
        get { return state; }
        set
        {
            if (state != value)
            {
                State = value;
            }
        }
    }

    public Direct changeDirect
    {
        get { return direct; }
        set
        {
            direct = value;
            Vector3 scale = model.transform.localScale;
            scale.x = Mathf.Abs(scale.x) * (direct == Direct.right ? -1 : 1);
            model.transform.localScale = scale;
        }
    }

    private void showModel()
    {
        model.spriteName = mod + "_" + state;
    }

    /// <summary>
    /// Shows an emotion bubble over the head for a moment.
    /// </summary>
    public void showEmotion(Face face)
    {
        emotion.spriteName = "emotion_" + face;
        emotion.gameObject.SetActive(true);
        CancelInvoke("hideEmotion");
        Invoke("hideEmotion", 1.5f);
    }

    public void hideEmotion()
    {
        emotion.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks to the other side and back, the given number of times, then calls onEnd.
    /// </summary>
    public void lookLeftAndRight(System.Action onEnd = null, int times = 1, float time = 0.5f)
    {
        StartCoroutine(look(onEnd, times, time));
    }

    private IEnumerator look(System.Action onEnd, int times, float time)
    {
        Direct start = direct;
        for (int i = 0; i < times; i++)
        {
            changeDirect = start == Direct.left ? Direct.right : Direct.left;
            yield return new WaitForSeconds(time / 2);
            changeDirect = start;
            yield return new WaitForSeconds(time / 2);
        }
        if (onEnd != null)
        {
            onEnd();
        }
    }
}
