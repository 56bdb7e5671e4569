/*
 * Shows the heroes from a recruit result, where show takes a JSON object keyed by hero uid. One
 * hero plays in the panel's own item; several are cloned from that item into a grid and played one
 * after another by showMovieList. Heroes at or above maxQuality get the SuperLight effect, whose
 * finish callback resumes the sequence. Clicks on the black backdrop move showCount toward
 * closing, and canHide, run three seconds after show, lets the next click close early.
 */
using UnityEngine;
using System.Collections;

public class RecuitShowPanel : BaseMonoBehaviour
{
	public GameObject black;
	public RecuitShowHeroItem hero;
	public UIGrid grid;
	public SuperLight superLight;
	public GameObject summonSp;
	public DynamicCountLabel summonTxt;

	/// <summary>
	/// Click counter: a click that finds it at 2 or more closes the panel, and canHide or a late
	/// skip sets it to 3 so the next click closes.
	/// </summary>
	private int showCount = 0;
	ArrayList showlist;
	private int movieCount = 0;
	private System.Action _endBack;
	private LitJson.JsonData _list;
	/// <summary>
	/// Set by canHide when no click came within three seconds, so the next click sets showCount to
	/// 3 instead of adding one.
	/// </summary>
	private bool notQuickShow = false;
	private bool isQuickShow = false;
	//至尊招募卡最高上多少品质
	int maxQuality = 5;

	public void Awake()
	{
		UIEventListener.Get (black).onClick = onClick;

		// summon_desc_2 holds "day:quality" pairs split by ';', and the first pair whose day is
		// still ahead of server_day sets maxQuality. With "7:4;30:5" and server_day 10 the first
		// pair is passed and maxQuality becomes 5; if no day is ahead, 5 is kept.
		setting_info _info = (setting_info)Cache.SettingInfo ["summon_desc_2"];
		foreach (string txt in StringUtil.Split(_info.value,";")) {
			string[] arr = StringUtil.Split (txt, ":");
			int day = System.Convert.ToInt32 (arr [0]);
			int q = System.Convert.ToInt32 (arr [1]);
			if(Data.role.server_day<day)
			{
				maxQuality = q;
				break;
			}
		}
		showCount = 0;
	}

	//点击
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		//快进
		if(showCount==0 && _list.Count!=1)
		{
			quickShow();
			isQuickShow = false;
			// The end callback runs here once, and not again when the panel closes.
			if(_endBack!=null) _endBack ();
			_endBack = null;
		}

		// showCount is read before this click's increment, so with no timer a single-hero panel
		// closes on the third click.
		if (showCount >= 2) {
			gameObject.SetActive (false);
			CancelInvoke();//防止非正常情况导致返回回调方法异常
			if(_endBack!=null) _endBack ();
		}

		if (notQuickShow) {
			showCount = 3;
			notQuickShow = false;
		} else {
			showCount ++;
		}
	}

	//快进
	void quickShow()
	{
		// Restarts the three-second canHide window from the skip.
		isQuickShow = true;
		Invoke( "canHide", 3f );
		TransformUtils.removeAllChilds (grid.gameObject, false);
		if(_list.Count!=1)
		{
			hero.gameObject.SetActive (false);
			// An empty list with movieCount reset leaves any later showMovieList call with nothing
			// to play, so the chain ends here.
			showlist = new ArrayList ();
			movieCount = 0;
			foreach (System.Collections.DictionaryEntry line in (System.Collections.IDictionary)_list) {
				int _uid = System.Convert.ToInt32 (line.Key.ToString ());
				bool isNew = !(line.Value.ToString ()=="1");
				GameObject _tempgo = NGUITools.AddChild (grid.gameObject, hero.gameObject);
				_tempgo.SetActive (true);
				RecuitShowHeroItem _tempItem = _tempgo.GetComponent<RecuitShowHeroItem> ();
				_tempItem.showInfo (_uid);
				_tempItem.isNew = isNew;
				_tempItem.quickShow ();
			}
			grid.Reposition();
		}
	}

	//显示
	public void show(LitJson.JsonData list,System.Action endback)
	{
		_endBack = endback;
		_list =  list;
		showCount = 0;
		Invoke( "canHide", 3f );
		gameObject.SetActive (true);
		TransformUtils.removeAllChilds (grid.gameObject, false);
		showlist = new ArrayList ();
		if (list.Count == 1) {
			foreach (System.Collections.DictionaryEntry line in (System.Collections.IDictionary)list) {
				int _uid = System.Convert.ToInt32 (line.Key.ToString ());
				// Any value other than "1" marks the hero as new.
				bool isNew = !(line.Value.ToString ()=="1");
				hero.showInfo (_uid);
				hero.isNew = isNew;
				hero.gameObject.SetActive (true);
				hero.showMovie (null,false);
				// Its finish calls showMovieList, which finds an empty showlist and does nothing.
				if(hero._info.appraise>=maxQuality)
				{
					superLight.show (hero._info.uid, showMovieList);
				}
			}
		} else {
			hero.gameObject.SetActive (false);
			showlist = new ArrayList ();
			movieCount = 0;
			foreach (System.Collections.DictionaryEntry line in (System.Collections.IDictionary)list) {
				int _uid = System.Convert.ToInt32 (line.Key.ToString ());
				bool isNew = !(line.Value.ToString ()=="1");
				GameObject _tempgo = NGUITools.AddChild (grid.gameObject, hero.gameObject);
				_tempgo.SetActive (true);
				RecuitShowHeroItem _tempItem = _tempgo.GetComponent<RecuitShowHeroItem> ();
				_tempItem.showInfo (_uid);
				_tempItem.isNew = isNew;
				showlist.Add (_tempItem);
			}
			grid.Reposition();
			// Plays the first hero; the rest follow from movie callbacks.
			showMovieList ();
		}
	}


	/// <summary>
	/// Plays the heroes in order. Each finished movie calls this again through its callback,
	/// advancing movieCount by one until the list is used up.
	/// </summary>
	private void showMovieList()
	{
		if(isQuickShow)
		{
			return;
		}
		movieCount++;
		if (movieCount <= showlist.Count) {
			RecuitShowHeroItem _item = (RecuitShowHeroItem)showlist [movieCount - 1];
			// A high-quality hero's movie gets no callback; SuperLight continues the chain when
			// its effect ends.
			if (_item._info.appraise >= maxQuality) {
				_item.showMovie (null,true);
				superLight.show (_item._info.uid, showMovieList);
			} 
			else 
			{
				_item.showMovie (showMovieList,false);
			}
		}
	}

	public void showSummonTxt(int count,int once)
	{
		summonTxt.gameObject.SetActive(false);
		// The sprite slides from x -500 to 25 in 0.3 s, then to -10 in 0.1 s; only then does the
		// label count up from 0 to count*once, e.g. 20 for count 2 and once 10.
		summonSp.transform.localPosition = new Vector3(-500f,477f);
		var oldPosition = summonSp.transform.localPosition;

		TweenPosition _tp = MovieUtils.getComponent<TweenPosition> (summonSp);
		_tp.delay =0f;
		_tp.duration = 0.3f;
		_tp.from = oldPosition;
		_tp.to = new Vector3(25f,477f);
		_tp.ResetToBeginning();
		_tp.PlayForward();
		// Clearing drops handlers from earlier calls; both handlers are added one-shot.
		_tp.onFinished.Clear ();
		EventDelegate.Add (_tp.onFinished, delegate() {
			var oldPosition1 = summonSp.transform.localPosition;
			TweenPosition _tp1 = MovieUtils.getComponent<TweenPosition> (summonSp);
			_tp1.delay =0f;
			_tp1.duration = 0.1f;
			_tp1.from = oldPosition1;
			_tp1.to = new Vector3(-10f,477f);
			_tp1.ResetToBeginning();
			_tp1.PlayForward();
			EventDelegate.Add (_tp.onFinished, delegate() {
				summonTxt.gameObject.SetActive(true);
				summonTxt.getLabel.text = "0";
				summonTxt.showCount(count*once);
			},true);
		},true);
	}

	public void canHide()
	{
		// No click yet flags the next click; otherwise showCount jumps to 3 so the next click
		// closes.
		if(showCount==0)
		{
			notQuickShow = true;
		}
		else
		{
			showCount = 3;
		}
	}

}
