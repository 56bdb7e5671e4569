using DG.Tweening;
using UnityEngine;

/// <summary>
/// A fighter of the battle screen: a figure with hit points that walks up to a foe, strikes,
/// jumps back to its place, takes hits and falls when its hit points run out.
/// </summary>
public class SuperAvatar : BaseAvatar
{
    public UISprite face;
    public UISprite shadow;
    public UISprite skillLight;
    public UISprite hitEffect;
    public UILabel hpTxt;

    /// <summary>
    /// Its place in the line-up, where it returns after a strike.
    /// </summary>
    public Vector3 standInit;
    public bool dead;
    public float hp;
    public float maxHp = 100f;

    public void initHero()
    {
        dead = false;
        hp = maxHp;
        face.spriteName = mod + "_face";
        skillLight.gameObject.SetActive(false);
        hitEffect.gameObject.SetActive(false);
        showHP(0f);
    }

    public void initPosition(Vector2 pos)
    {
        standInit = pos;
        transform.localPosition = standInit;
    }

    /// <summary>
    /// Walks to pos in time seconds, then stands and calls onEnd.
    /// </summary>
    public void showMoveTo(Vector3 pos, System.Action onEnd, float time)
    {
        changeState = Action.walk;
        transform.DOLocalMove(pos, time).SetTarget(gameObject).OnComplete(() =>
        {
            changeState = Action.stand;
            onEnd();
        });
    }

    /// <summary>
    /// Butts the foe with its head, lit by its skill light; onHit runs at the blow.
    /// </summary>
    public void showHeadAttack(System.Action onHit)
    {
        skillLight.gameObject.SetActive(true);
        float x = transform.localPosition.x;
        float step = x < standInit.x ? -20f : 20f;
        DOTween.Sequence().Append(transform.DOLocalMoveX(x - step, 0.2f)).Append(transform.DOLocalMoveX(x, 0.1f))
            .AppendCallback(() =>
            {
                skillLight.gameObject.SetActive(false);
                onHit();
            }).SetTarget(gameObject);
    }

    /// <summary>
    /// Strikes the foe; onHit runs at the blow.
    /// </summary>
    public void showNormalAttack(System.Action onHit)
    {
        MovieUtils.delayCall(gameObject, 0.3f, onHit);
    }

    /// <summary>
    /// Jumps back to pos, then calls onEnd.
    /// </summary>
    public void showJumpTo(Vector3 pos, System.Action onEnd)
    {
        transform.DOLocalMove(pos, 0.3f).SetTarget(gameObject).OnComplete(() => onEnd());
    }

    /// <summary>
    /// Shows the hit effect of that name for a moment.
    /// </summary>
    public void UnderAttack(string effect)
    {
        hitEffect.spriteName = effect;
        hitEffect.gameObject.SetActive(true);
        MovieUtils.delayCall(hitEffect.gameObject, 0.3f, () => hitEffect.gameObject.SetActive(false));
    }

    /// <summary>
    /// Changes the hit points by change and shows them; at none left the fighter is dead and gone.
    /// </summary>
    public void showHP(float change)
    {
        hp = Mathf.Clamp(hp + change, 0f, maxHp);
        hpTxt.text = Mathf.RoundToInt(hp) + "/" + Mathf.RoundToInt(maxHp);
        if (hp <= 0f && !dead)
        {
            dead = true;
            gameObject.SetActive(false);
        }
    }
}
