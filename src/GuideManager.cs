/*
 * Runs tutorial steps from the guide table. showGuide sets the current step, shows its text and
 * places the hand at the object bound to that step's id. bind attaches objects to step ids and
 * gives each object exactly one onBindClick handler. Clicking the current step's bound object
 * either hides the guide or moves to the step's next, then runs once any callback set by
 * bindFinish. checkShow starts a step from a trigger key only once per key, remembered in ES2
 * storage.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial: a step's text and a hand pointing at the button bound to it; clicking that button
/// finishes the step.
/// </summary>
public class GuideManager : BaseMonoBehaviour
{
    public enum Dir
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    private class Bind
    {
        public GameObject go;
        public Vector2 offset;
        public Dir dir;
        public bool autoNext;
    }

    public UILabel descTxt;
    public UISprite hand;
    private Hashtable bindList = new Hashtable();
    private Hashtable finishList = new Hashtable();
    private guide nowGuide;

    public bool isGuide
    {
        get { return nowGuide != null; }
    }

    public void bind(GameObject go, ArrayList ids, Vector2 offset = default(Vector2), Dir dir = Dir.UP, bool autoNext = false)
    {
        foreach (object id in ids)
        {
            Bind info = new Bind();
            info.go = go;
            info.offset = offset;
            info.dir = dir;
            info.autoNext = autoNext;
            // Binding an id again replaces the object bound to it before.
            bindList[Convert.ToInt32(id)] = info;
        }
        UIEventListener listener = UIEventListener.Get(go);
        // Removing before adding keeps a single onBindClick handler however often the object is
        // bound.
        listener.onClick -= onBindClick;
        listener.onClick += onBindClick;
        // An object bound after its step has already started still gets the hand moved to it.
        if (isGuide)
            pointAt();
    }

    public void bind(GameObject go, int id)
    {
        bind(go, new ArrayList() { id }, Vector2.zero);
    }

    public void unbind(GameObject go)
    {
        // The keys are copied first because a Hashtable cannot be changed while it is being
        // enumerated.
        foreach (object id in new ArrayList(bindList.Keys))
        {
            if (((Bind)bindList[id]).go == go)
                bindList.Remove(id);
        }
        UIEventListener.Get(go).onClick -= onBindClick;
    }

    public void unbind(GameObject go, int id)
    {
        Bind info = (Bind)bindList[id];
        // The id is removed only if it is still bound to go; the click handler stays on go.
        if (info != null && info.go == go)
            bindList.Remove(id);
    }

    public void bindFinish(int id, Action callback)
    {
        finishList[id] = callback;
    }

    public void showGuide(int id)
    {
        guide info = (guide)Cache.GuideList[id];
        if (info != null)
            showGuide(info);
    }

    public void showGuide(guide info)
    {
        nowGuide = info;
        gameObject.SetActive(true);
        descTxt.text = info.desc;
        pointAt();
    }

    /// <summary>
    /// Shows the step that a trigger names, the first time the trigger is met.
    /// </summary>
    public void checkShow(string key)
    {
        guide_trigger trigger = (guide_trigger)Cache.GuideTriggerList[key];
        string tag = "UserInfo.txt?tag=guide_" + key;
        // A missing trigger or an already saved key returns early. The flag is saved before the
        // step shows, so the trigger counts as used even if its guide id is not in
        // Cache.GuideList.
        if (trigger == null || ES2.Exists(tag))
            return;
        ES2.Save(1, tag);
        showGuide(trigger.guide_id);
    }

    public void checkNext()
    {
        // next is read before hide clears nowGuide; a value of 0 or less ends the guide.
        int next = nowGuide == null ? 0 : nowGuide.next;
        hide();
        if (next > 0)
            showGuide(next);
    }

    private void pointAt()
    {
        Bind info = (Bind)bindList[nowGuide.id];
        hand.gameObject.SetActive(info != null);
        if (info == null)
            return;
        // The hand is moved 0.1 world units opposite to dir. For example, UP puts it below the
        // target and LEFT puts it to the right.
        Vector3 shift = info.dir == Dir.UP ? Vector3.down : info.dir == Dir.DOWN ? Vector3.up : info.dir == Dir.LEFT ? Vector3.right : Vector3.left;
        hand.transform.position = info.go.transform.position + (Vector3)info.offset + shift * 0.1f;
    }

    private void hide()
    {
        nowGuide = null;
        gameObject.SetActive(false);
    }

    private void onBindClick(GameObject go)
    {
        if (nowGuide == null)
            return;
        int id = nowGuide.id;
        Bind info = (Bind)bindList[id];
        if (info == null || info.go != go)
            return;
        // The callback is taken out and removed before the step changes, so it runs only once,
        // after the next step, if any, is already showing.
        Action finish = (Action)finishList[id];
        finishList.Remove(id);
        if (info.autoNext)
            checkNext();
        else
            hide();
        if (finish != null)
            finish();
    }
}
