using System;
using UnityEngine;

/// <summary>
/// The two figures of a dialogue: the player's side on the left (its own model, else the master
/// hero's), the other side on the right. onShown runs once they are in.
/// </summary>
public class AvatarPanel : BaseMonoBehaviour
{
    public BaseAvatar avatar1;
    public BaseAvatar avatarRight;

    /// <param name="enter">the figures take 0.3 s to come in</param>
    /// <param name="faceLeft">the right figure looks to the left</param>
    public void show(bool enter, string modelLeft, string modelRight, bool faceLeft, Action onShown = null)
    {
        gameObject.SetActive(true);
        avatar1.show(string.IsNullOrEmpty(modelLeft) ? Data.hero.master.mod : modelLeft);
        avatarRight.show(modelRight);
        avatarRight.changeDirect = faceLeft ? BaseAvatar.Direct.left : BaseAvatar.Direct.right;
        if (onShown != null)
            MovieUtils.delayCall(gameObject, enter ? 0.3f : 0f, onShown);
    }
}
