using System;
using UnityEngine;

/// <summary>
/// A player's figure on the nation war battlefield: name, model, the own player's sign, and the
/// strike on a stone.
/// </summary>
public class WarPlayerItem : BaseMonoBehaviour
{
    public BaseAvatar Avatar;
    public UILabel heroNameTxt;
    public UISprite selSign;
    public UISpriteAnimation skillEffect;
    public LeagueWarData.Enemy info;

    public void show(LeagueWarData.Enemy info)
    {
        this.info = info;
        heroNameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
        Avatar.show(info.mod);
        selSign.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the figure (model and name) or leaves its place empty; the own player's sign goes off.
    /// </summary>
    public void hide(bool show)
    {
        Avatar.gameObject.SetActive(show);
        heroNameTxt.gameObject.SetActive(show);
        selSign.gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks at the stone and strikes it (a super strike with its effect), then calls callback.
    /// </summary>
    public void showAttack(bool super, LeagueWarStone stone, Action callback)
    {
        Avatar.changeState = BaseAvatar.Action.walk;
        skillEffect.gameObject.SetActive(super);
        MovieUtils.delayCall(gameObject, 0.5f, () =>
        {
            Avatar.changeState = BaseAvatar.Action.stand;
            skillEffect.gameObject.SetActive(false);
            callback();
        });
    }

    /// <summary>
    /// The light of the super strike gathers for a moment, then callback.
    /// </summary>
    public void showSkillLight(Action callback)
    {
        skillEffect.gameObject.SetActive(true);
        MovieUtils.delayCall(gameObject, 0.5f, callback);
    }
}
