/*
 * Plays the intro movie through MMT.MobileMovieTexture and runs a one-shot callback either when
 * playback finishes or when skip is pressed. The callback is cleared after its first call, so
 * finishing after a skip does not run it again. show stores the callback, updates the saved
 * first-play flag and sets the skip button's visibility.
 */
using UnityEngine;
using LitJson;

[RequireComponent(typeof(MMT.MobileMovieTexture))]
public class MobileMovie : MonoBehaviour
{
    private MMT.MobileMovieTexture m_movieTexture;

    //播放完回调
    private System.Action _callBack;

    public UIButton skipBtn;

    private bool isFirst;

    private void Awake()
    {
        m_movieTexture = GetComponent<MMT.MobileMovieTexture>();

        // Subscribed once in Awake, so the finish handler is not added again on later show calls.
        m_movieTexture.onFinished += OnFinished;

        skipBtn.gameObject.SetActive(true);
        skipBtn.isEnabled = true;
        UIEventListener.Get(skipBtn.gameObject).onClick = onClick;
    }

    /// <summary>
    /// Called when showMovie deactivates this object; it hides skip and stops the movie texture.
    /// </summary>
    public void OnDisable()
    {
        skipBtn.gameObject.SetActive(false);
        m_movieTexture.Stop();
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    private void OnFinished(MMT.MobileMovieTexture sender)
    {
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    public void show(System.Action callback)
    {
        gameObject.SetActive(true);
        
        _callBack = callback;

        if (ES2.Exists("UserInfo.txt?tag=first"))
        {
            isFirst = ES2.Load<bool>("UserInfo.txt?tag=first");
        }

        isFirst = true;

        // Re-enables the skip button after 3 s.
        Invoke("showTestBtn", 3);

        skipBtn.gameObject.SetActive(isFirst);

        ES2.Save<bool>(true, "UserInfo.txt?tag=first");
    }

    private void showTestBtn()
    {
        skipBtn.isEnabled = true;
    }


}
