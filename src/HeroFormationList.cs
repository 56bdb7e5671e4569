using UnityEngine;

/// <summary>
/// Scroll list of hero heads. addItem clones the heroItem template under the grid, points its
/// HeroHeadDrag at this list and the dismiss panel, and shows the hero with the name and power
/// labels visible. update refreshes each child's power value. Awake clears any existing items.
/// </summary>
public class HeroFormationList: DynamicScrollView{

	public UIDragScrollView heroItem;

	public HeroFireOutPanel firePanel;





	
	private void Awake(){
		removeItems ();
	}

	/// <summary>
	/// 添加移除弹出框里的英雄
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="info">Info.</param>
	public GameObject addItem(HeroInfo info,bool isDrag =true){
		GameObject obj = NGUITools.AddChild (grid.gameObject, heroItem.gameObject);
		HeroHeadItem item = obj.GetComponent<HeroHeadItem>();
		if(item!=null){
			// The drag component needs both references to reach the list and the dismiss panel.
			obj.GetComponent<HeroHeadDrag>().scroll=this;
			obj.GetComponent<HeroHeadDrag>().firePanel=firePanel;
			item.show(info,isDrag,    false );
			item.nameTxt.gameObject.SetActive(true);
			item.cpiTxt.gameObject.SetActive(true);
		}
		return obj;
	}

	/// <summary>
	/// 切换系统或解雇勇者修改战力值后刷新表格
	/// </summary>
	public void update(){
		int count = Length();
		for (int i = 0; i < count; i++)
		{
            GameObject obj = this.getChild(i);
            HeroHeadItem hero=obj.GetComponent<HeroHeadItem>();

            hero.updateCpi();
		}
		
	}
}
