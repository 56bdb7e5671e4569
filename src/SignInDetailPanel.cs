/*
 * Shows a sign-in reward: the base item in item and up to four extra items in item1 to item4.
 */
using UnityEngine;
using System.Collections;

public class SignInDetailPanel : BaseMonoBehaviour
{
	public GameObject okBtn;
	public GameObject parent;
	public EmailContentItem item;
	public EmailContentItem item1;
	public EmailContentItem item2;
	public EmailContentItem item3;
	public EmailContentItem item4;
	public UIGrid grid;

	private ArrayList itemList;

	public void Awake()
	{
		UIEventListener.Get(okBtn).onClick = onClick;
		itemList = new ArrayList{ item1,item2,item3,item4 };
	}
	public void Start()
	{
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		BaseMonoBehaviour.main.hideSignIn();
	}
	
	public void show(gift_sign_in signInfo)
	{
		gameObject.SetActive(true);
		ItemInfo _itemInfo_base = ResInfo.str2item (signInfo.base_res);
		System.Collections.Generic.List<ItemInfo> _itemInfo_extra = ResInfo.str2itemList (signInfo.extra_res);
		item.show(_itemInfo_base);
		// With two extras, item1 and item2 show them and item3 and item4 are hidden; extras beyond
		// four are not shown.
		for(int i=0;i<itemList.Count;i++)
		{
			EmailContentItem _item = (EmailContentItem)itemList[i];
			if(i<_itemInfo_extra.Count)
			{
				_item.gameObject.SetActive(true);
				_item.show(_itemInfo_extra[i]);
			}
			else
			{
				_item.gameObject.SetActive(false);
			}
		}
		// Re-lays out the grid after slot visibility changed.
		grid.Reposition ();
	}
}
