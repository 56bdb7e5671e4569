/*
 * Shows a popup that explains one tier of a tiered bonus, either the hero-level bonus or the
 * new-equipment bonus. Each show overload activates the panel and builds three description labels
 * from the current tier record and the next entry in the matching cached list, which is indexed by
 * tier id. A null tier means none has been reached yet, and the entry at index 1 is then shown as
 * the first goal. Both buttons only hide the panel.
 */
using UnityEngine;

public class HeroExpWelfarePanel : BaseMonoBehaviour
{

	public UILabel descTxt1;
	public UILabel descTxt2;
	public UILabel descTxt3;
	public UILabel cpiTxt;
	public GameObject closeBtn;
	public GameObject okBtn;
	
	/// <summary>
	/// Both buttons share onClick, which tells them apart by comparing the sender with each field.
	/// </summary>
	public void Awake () {
		UIEventListener.Get(closeBtn).onClick=onClick;
		UIEventListener.Get(okBtn).onClick=onClick;
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive(false);
		} else if (go == okBtn) {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The info argument is the hero-level tier already reached, or null. The text uses NGUI color
	/// tags such as [FFFF00]...[-] to highlight numbers.
	/// </summary>
	public void show(hero_level_bonus info){
		gameObject.SetActive (true);
		if (info != null) {
			descTxt1.text=string.Format("{0}{1}{2}{3}{4}","你的阵容中达到[FFFF00]",info.level_req,"[-]级以上的勇者>[FFFF00]",info.num_req,"名[-]");
			descTxt2.text=string.Format("{0}{1}{2}","加成如下: 所有阵上勇者基础属性提升[00FF00]",info.bonus_rate,"%[-]");
			// The next tier is looked up at id + 1. When id is not below Count, the third label
			// says the highest bonus is reached instead.
			if (info.id < Cache.HeroLevelBonusList.Count) {
				hero_level_bonus next = (hero_level_bonus)Cache.HeroLevelBonusList [info.id + 1];
				
				descTxt3.text=string.Format("{0}{1}{2}{3}{4}","下阶要求: [FFFF00]",next.level_req,"[-]级以上的勇者>[FFFF00]",next.num_req,"名[-]");
			} else {
				// 已达到最高加成
				descTxt3.text="勇者进食加成已达最高";
			}
			cpiTxt.gameObject.SetActive(true);
			// The total adds level_bonus_cpi over formation slots 1 through Data.role.fight_max,
			// skipping empty slots. For example, heroes with 30 and 45 show "75".
			int allCpi=0;
			for(int i=1;i<=Data.role.fight_max;i++){
				if(Data.hero.fightList[i] != null){
					HeroInfo hero=(HeroInfo)Data.hero.fightList[i];
					if(hero!=null){
						allCpi+=hero.level_bonus_cpi;
					}
				}
			}
			cpiTxt.text=allCpi+"";
			
		}
		else{
			descTxt1.text="勇者等级尚未达到条件";
			descTxt2.text=string.Empty;
			// No tier has been reached, so the requirement shown is the entry at index 1, the
			// lowest tier.
			hero_level_bonus next = (hero_level_bonus)Cache.HeroLevelBonusList [1];
			
			descTxt3.text=string.Format("{0}{1}{2}{3}{4}","下阶要求: [FFFF00]",next.level_req,"级[-]以上的勇者>[FFFF00]",next.num_req,"名[-]");
			cpiTxt.gameObject.SetActive(false);		
		}
		
		
	}


	/// <summary>
	/// 显示新装备加成
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="bonusAll">Bonus all.</param>
	public void show(new_equip_bonus info,int bonusAll){
		gameObject.SetActive (true);
		
		if (info != null) {
			cpiTxt.gameObject.SetActive(true);
			descTxt1.text=string.Format("{0}{1}{2}{3}{4}","当前职业装备: 职业装备颜色≥",HeroConstants.getHeroName(info.color,info.effect_base+1),"    职业装备强化+",info.enhance,"或以上");
			
			if (info.id < Cache.NewEquipBonusList.Count) {
				new_equip_bonus newBonus = (new_equip_bonus)Cache.NewEquipBonusList [info.id + 1];
				descTxt2.text=string.Format("{0}{1}{2}{3}{4}","下阶装备要求: 职业装备颜色≥",HeroConstants.getHeroName(newBonus.color,newBonus.effect_base+1),"    职业装备强化+",newBonus.enhance,"或以上");
				descTxt3.text=string.Format("{0}{1}{2}{3}{4}{5}","下阶加成效果: 所有职业装备加成+",info.bonus_rate ,"% -> ","加成+",newBonus.bonus_rate,"%");
			} else {
				// 已达到最高加成
				descTxt2.text="下阶装备要求: 装备加成已达到最高";
				descTxt3.text=string.Format("{0}{1}{2}{3}","下阶加成效果:所有职业装备加成+",info.bonus_rate ,"% -> ","加成已达到最高");
			}
		}
		else{
			descTxt1.text="当前职业装备: 装备品质或强化等级尚未达到条件";
			new_equip_bonus newBonus = (new_equip_bonus)Cache.NewEquipBonusList [1];
			descTxt2.text=string.Format("{0}{1}{2}{3}{4}","下阶装备要求: 职业装备颜色≥",HeroConstants.getHeroName(newBonus.color,newBonus.effect_base+1),"    职业装备强化+",newBonus.enhance,"或以上");
			
			// With no tier reached, the current rate is written as 0 moving to the first tier's
			// bonus_rate.
			descTxt3.text=string.Format("{0}{1}{2}{3}{4}{5}","下阶加成效果:所有职业装备加成+",0 ,"% -> ","加成+",newBonus.bonus_rate,"%");
			
		}
		cpiTxt.gameObject.SetActive(true);
		cpiTxt.text=string.Format("{0}%",bonusAll);
	}
	
}
