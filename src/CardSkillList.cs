/*
 * Clones the skillItem template under the inherited grid and fills it through CardSkillItem.show.
 * The clone is returned even if it lacks the component, in which case it stays unfilled.
 */
using UnityEngine;

public class CardSkillList : DynamicScrollView
{

    public CardSkillItem skillItem;
    public UnityEngine.GameObject addItem(Skill_info skill, bool isLock, int skillLevel, int atk)
    {
        UnityEngine.GameObject item = NGUITools.AddChild(grid.gameObject, skillItem.gameObject);
        CardSkillItem script = item.GetComponent<CardSkillItem>();
        if (script != null)
        {
            script.show(skill, isLock, skillLevel, atk);
        }

        return item;
    }
}
