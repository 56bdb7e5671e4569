using System;
using UnityEngine;

/// <summary>
/// The two figures of a dialogue: the player's hero (or the event's left model) on the left and
/// the other side on the right, facing each other.
/// </summary>
public class AvatarPanel : BaseMonoBehaviour
{
    public BaseAvatar avatar1;
    public BaseAvatar avatarRight;

    /// <summary>
    /// Shows both figures. With fall they drop in from above and onShown runs when they land,
    /// else at once; with lookAround the left one looks about first.
    /// </summary>
    public void show(bool fall, string modelLeft, string modelRight, bool lookAround, Action onShown = null)
    {
        gameObject.SetActive(true);
        avatar1.show(string.IsNullOrEmpty(modelLeft) ? Data.hero.master.mod : modelLeft);
        avatar1.changeDirect = BaseAvatar.Direct.right;
        avatarRight.show(modelRight);
        avatarRight.changeDirect = BaseAvatar.Direct.left;
        if (lookAround)
        {
            avatar1.lookLeftAndRight();
        }
        if (!fall)
        {
            if (onShown != null)
            {
                onShown();
            }
            return;
        }
        drop(avatar1, -200f, null);
        drop(avatarRight, 200f, onShown);
    }

    private void drop(BaseAvatar avatar, float x, Action onEnd)
    {
        TweenPosition tp = TweenPosition.Begin(avatar.gameObject, 0.3f, new Vector3(x, 0f));
        tp.from = new Vector3(x, 330f);
        tp.onFinished.Clear();
        if (onEnd != null)
        {
            EventDelegate.Add(tp.onFinished, () => onEnd(), true);
        }
    }
}
