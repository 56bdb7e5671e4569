/*
 * A queue screen. show displays how many players are ahead and an estimated wait, then animates
 * the state label with cycling dots once a second.
 */
using UnityEngine;

public class WaitingPanel : BaseMonoBehaviour
{

    UILabel numTxt;
    UILabel stateTxt;
    int getCount;
	// Use this for initialization
 	void Awake ()
    {
        InitPanel();
	}

    void InitPanel()
    {
        numTxt = transform.FindChild("numTxt").GetComponent<UILabel>();
        stateTxt = transform.FindChild("stateTxt").GetComponent<UILabel>();
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    public void show(int val)
    {
        gameObject.SetActive(true);
        stateTxt.text = "排队ING...";
        // The estimate uses val / 50; for example, 100 players ahead passes 2 to timeFormat.
        numTxt.text = "前面人数: " + val + "\n预计等待："+StringUtil.timeFormat(val/50f);

        // Cancelling first keeps repeated show calls from stacking dot timers.
        CancelInvoke();
        InvokeRepeating("showGetInfoTxt", 1f, 1f);
    }
    

    void showGetInfoTxt()
    {
        // getCount runs 0..3, so the label shows 0 to 3 dots in a 4 s cycle.
        if (getCount % 4 == 0)
        {
            getCount = 0;
        }
        string str = "排队ING";
        for (int i = 0; i < getCount; i++)
        {
            str += ".";
        }
        stateTxt.text = str;
        getCount++;
    }

}
