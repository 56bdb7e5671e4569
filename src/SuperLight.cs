/*
 * Plays a burst effect around a hero and then calls back. show resets the lights and ring, shows
 * the hero and starts showMovie, which scales the lights and ring in, turns the lights, then fades
 * everything while 20 stars drift upward. When the ring's fade ends, clearAll hides the effect and
 * the stored callback runs. Disabling the object clears it through clearAll without running the
 * callback.
 */
using UnityEngine;
using System.Collections;

public class SuperLight : MonoBehaviour
{
	public GameObject star;
	public UISprite light1;
	public UISprite light2;
	public UISprite ring;
	public RecuitShowHeroItem hero;

	private ArrayList starList;
	/// <summary>
	/// Runs once when the ring's fade finishes; each show call replaces it.
	/// </summary>
	private System.Action _callback;
	public void OnDisable()
	{
		clearAll ();
	}

	public void show(int id,System.Action callback)
	{
		_callback = callback;
		// Stars from a previous run are destroyed before a new list starts.
		clearStar ();
		starList = new ArrayList ();
		gameObject.SetActive (true);
		light1.gameObject.SetActive (false);
		light2.gameObject.SetActive (false);
		ring.gameObject.SetActive (false);
		// Alphas return to 1 because a previous run faded them to 0.
		light1.alpha = 1f;
		light2.alpha = 1f;
		ring.alpha =1f;
		hero.showInfo (id);
		hero.showMovie (null,false);
		showMovie ();
	}

	private void showMovie()
	{
		// light1 scales 0.6 to 1.5 over 0.2 s, light2 the same after 0.2 s, the ring to 3 after
		// 0.4 s. At 0.5 s both lights turn 30 degrees over 1 s, and the end of light2's turn
		// starts a 1 s fade, so the callback comes about 2.5 s after show.
		TweenScale _ts = MovieUtils.getComponent<TweenScale>(light1.gameObject);
		_ts.duration = 0.2f;
		_ts.from = new Vector3(0.6f,0.6f);
		_ts.to = new Vector3(1.5f,1.5f);
		_ts.ResetToBeginning();
		_ts.PlayForward();
		light1.gameObject.SetActive (true);

		_ts = MovieUtils.getComponent<TweenScale>(light2.gameObject);
		_ts.delay =0.2f;
		_ts.duration = 0.2f;
		_ts.from = new Vector3(0.6f,0.6f);
		_ts.to = new Vector3(1.5f,1.5f);
		_ts.ResetToBeginning();
		_ts.PlayForward();
		light2.gameObject.SetActive (true);

		_ts = MovieUtils.getComponent<TweenScale>(ring.gameObject);
		_ts.delay =0.4f;
		_ts.duration = 0.2f;
		_ts.from = new Vector3(0.6f,0.6f);
		_ts.to = new Vector3(3f,3f);
		_ts.ResetToBeginning();
		_ts.PlayForward();
		ring.gameObject.SetActive (true);

		TweenRotation _rot = MovieUtils.getComponent<TweenRotation>(light1.gameObject);
		_rot.delay =0.5f;
		_rot.duration = 1f;
		_rot.from = new Vector3(0f,0f,0f);
		_rot.to = new Vector3(0f,0f,30f);
		_rot.ResetToBeginning();
		_rot.PlayForward();

		_rot = MovieUtils.getComponent<TweenRotation>(light2.gameObject);
		_rot.delay =0.5f;
		_rot.duration = 1f;
		_rot.from = new Vector3(0f,0f,0f);
		_rot.to = new Vector3(0f,0f,30f);
		_rot.ResetToBeginning();
		_rot.PlayForward();
		// Clearing keeps handlers from earlier runs off this tween; both nested handlers are
		// one-shot.
		_rot.onFinished.Clear ();
		EventDelegate.Add (_rot.onFinished, delegate() {
			TweenAlpha _alpha = MovieUtils.getComponent<TweenAlpha>(light1.gameObject);
			_alpha.delay =0f;
			_alpha.from = 1f;
			_alpha.duration = 1f;
			_alpha.to = 0f;
			_alpha.ResetToBeginning();
			_alpha.PlayForward();

			_alpha = MovieUtils.getComponent<TweenAlpha>(light2.gameObject);
			_alpha.delay =0f;
			_alpha.from = 1f;
			_alpha.duration = 1f;
			_alpha.to = 0f;
			_alpha.ResetToBeginning();
			_alpha.PlayForward();

			_alpha = MovieUtils.getComponent<TweenAlpha>(ring.gameObject);
			_alpha.delay =0f;
			_alpha.from = 1f;
			_alpha.duration = 1f;
			_alpha.to = 0f;
			_alpha.ResetToBeginning();
			_alpha.PlayForward();
			_alpha.onFinished.Clear ();
			hideStar();
			// Only the end of the ring's fade triggers cleanup and the callback.
			EventDelegate.Add (_alpha.onFinished, delegate() {
				clearAll();
				if(_callback!=null)
				{
					_callback();
				}
			},true);
		},true);
		// Stars appear 0.2 s in, while the lights are still growing.
		Invoke("createStar",0.2f);
	}

	private void createStar()
	{
		// Each star clone starts at a random point up to 280 units from the centre on each axis
		// and rises 50 to 120 units over 2 s after a random delay of up to 0.5 s.
		for(int i=0;i<20;i++)
		{
			GameObject starSp =  NGUITools.AddChild(gameObject,star.gameObject);
			starList.Add (starSp);
			starSp.SetActive (true);
			TweenPosition _tp = MovieUtils.getComponent<TweenPosition>(starSp);
			_tp.delay =Random.Range(0f,0.5f);
			float x = Random.Range(-280f,280f);
			float y = Random.Range(-280f,280f);
			float m = Random.Range(50f,120f);
			_tp.from = new Vector3(x,y);
			_tp.duration = 2f;
			_tp.to = new Vector3(x,y+m);
			_tp.ResetToBeginning();
			_tp.PlayForward();
		}
	}

	private void hideStar()
	{
		// Starts each star's 1 s fade alongside the lights; clearStar destroys them afterwards.
		if(starList!=null)
		{
			for(int i=0;i<starList.Count;i++)
			{
				GameObject starSp =  (GameObject)starList[i];
				TweenAlpha _alpha = MovieUtils.getComponent<TweenAlpha>(starSp.gameObject);
				_alpha.delay =0f;
				_alpha.from = 1f;
				_alpha.duration = 1f;
				_alpha.to = 0f;
				_alpha.ResetToBeginning();
				_alpha.PlayForward();
			}
		}
	}

	private void clearStar()
	{
		// Destroys the star objects but leaves the list in place; show replaces it with a new one.
		if(starList!=null)
		{
			for(int i=0;i<starList.Count;i++)
			{
				GameObject starSp =  (GameObject)starList[i];
				Destroy(starSp);
			}
		}
	}

	private void clearAll()
	{
		clearStar ();
		gameObject.SetActive (false);
		light1.gameObject.SetActive (false);
		light2.gameObject.SetActive (false);
		ring.gameObject.SetActive (false);
	}

}
