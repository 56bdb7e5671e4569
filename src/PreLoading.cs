/*
 * Drives the loading screen. Start rotates a random loading tip every 3 s and begins loading
 * GlobalTools.NextStage asynchronously with activation held back. checkLoadScene polls the load
 * and steps the shown percentage up by one per call toward the real value. Only when the shown
 * value reaches 100 is the scene allowed to activate.
 */
using UnityEngine;
using System;

public class PreLoading : BaseMonoBehaviour
{
    public UILabel showInfoTxt;
    public UILabel perTxt;

    public UITexture logo;

    public GameObject lightBall;
    public UISprite line;
    AsyncOperation op;

    int showPercent = 0;//展示出来的进度条
    int nowPercent = 0;//真实的进度条
    const int startX = -286;
    const int endX = 286;

    // Use this for initialization
    void Start()
    {

        // When this returns false, no tips, loading or logo setup happens.
        if (!GlobalTools.GotoInitDate())
        {
            return;
        }

        CancelInvoke();
        InvokeRepeating("showInfoText", 3, 3f);

        showInfoText();

        PreLoad();
        if (GlobalTools.isBanshu)
        {
            logo.mainTexture = Res.getLogin("logo");
        }
  
    }

    #region
    private void showInfoText()
    {
        showInfoTxt.text = getNewText();
    }

    /// <summary>
    /// 读取新的一条信息
    /// </summary>
    private string getNewText()
    {
		if (Res.hasCache && Cache.LoadingTipsList != null) {
			// The int Range excludes its upper bound, so any tip can be picked.
			int rd = UnityEngine.Random.Range (0, Cache.LoadingTipsList.Count);
			loading_tips tips = (loading_tips)Cache.LoadingTipsList[rd];
			if (tips == null) {
				return "第"+rd+"条loading_tips不能正常显示";
			}

			return tips.msg;
		}

		return string.Empty;
    }
    #endregion

    void Update()
    {
    }


    #region
    void PreLoad()
    {
        line.fillAmount = 0;
        op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GlobalTools.NextStage);
        // While activation is held, Unity's reported progress stops at 0.9, which checkLoadScene
        // treats as 100.
        op.allowSceneActivation = false;
        InvokeRepeating("checkLoadScene", 0.001f, 0.001f);

    }

    void checkLoadScene()
    {
        if (op.progress < 0.9f)
        {
            nowPercent = (int)(op.progress * 100);
        }
        else
        {

            nowPercent = 100;
        }
        // Shown progress rises at most 1 per call, so the bar catches up smoothly instead of
        // jumping.
        if (nowPercent > showPercent)
        {
            showPercent++;
        }
        
        SetLoadingPercentage(showPercent);
        if (showPercent >= 100)
        {
            op.allowSceneActivation = true;
        }
    }
    #endregion

   
    void SetLoadingPercentage(int progress)
    {
        // 572 spans startX to endX; for example, 50 gives 286, which puts the light ball at x 0.
        float per = progress / 100f * 572;
        lightBall.transform.localPosition = new Vector3(startX + per, lightBall.transform.localPosition.y);
        line.fillAmount = progress / 100f;
        perTxt.text = "" + progress+" %";
    }
    
}
