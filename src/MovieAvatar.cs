using DG.Tweening;
using UnityEngine;

/// <summary>
/// A figure that moves by tweens, as the check-in board's jump onto the day's stone.
/// </summary>
public class MovieAvatar : BaseAvatar
{
    /// <summary>
    /// After delay seconds, jumps up (when jump is set) and falls to the height y, then calls
    /// onEnd.
    /// </summary>
    public void showMoveFallDown(float delay, bool jump, float y, System.Action onEnd)
    {
        Sequence move = DOTween.Sequence();
        move.AppendInterval(delay);
        if (jump)
        {
            move.Append(transform.DOLocalMoveY(transform.localPosition.y + 100, 0.3f));
        }
        move.Append(transform.DOLocalMoveY(y, 0.5f));
        move.AppendCallback(() =>
        {
            if (onEnd != null)
            {
                onEnd();
            }
        });
    }
}
