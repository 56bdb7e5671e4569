using UnityEngine;

/// <summary>
/// A hero's card: picture, name, class and skills, over the screen that opened it.
/// </summary>
public class CardPanel : BaseMonoBehaviour
{
    public HeroBox heroBox;
    public UILabel nameTxt;
    public UISprite classSp;
    public GameObject closeBtn;
    public CardSkillList skillList;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show(hero_info info)
    {
        gameObject.SetActive(true);
        heroBox.show(info.model, info.appraise, true);
        nameTxt.text = HeroConstants.getHeroName(info);
        classSp.spriteName = HeroConstants.getClassStr(info);
        showSkills(info, 1, 0, 0);
    }

    /// <summary>
    /// A hero of the player's: its skills at its skill level, active from their awakening.
    /// </summary>
    public void show(HeroInfo info)
    {
        show(info.baseInfo);
        showSkills(info.baseInfo, info.skill_level, info.wake_level, info.atk);
    }

    /// <summary>
    /// The skills that hero_info.skill lists ("id,id,..."), named skillID.
    /// </summary>
    private void showSkills(hero_info info, int level, int wakeLevel, int atk)
    {
        skillList.removeItems();
        if (!string.IsNullOrEmpty(info.skill))
        {
            foreach (string id in info.skill.Split(','))
            {
                Skill_info skill = (Skill_info)Cache.SkillInfo[int.Parse(id)];
                skillList.addItem(skill, wakeLevel < skill.wake, level, atk).name = "skill" + id;
            }
        }
        skillList.Reposition();
    }
}
