/*
 * getComponent returns go's existing T component, or adds one if there is none. delayCall runs the
 * callback after delay seconds through a DOTween call targeted at go.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class MovieUtils
{
    public static T getComponent<T>(GameObject go) where T : Component
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static void delayCall(GameObject go, float delay, Action callback)
    {
        DOVirtual.DelayedCall(delay, () => callback()).SetTarget(go);
    }
}
