/*
 * Starts each post as a coroutine on this object from BaseSingleton's TwitterPost, with or without
 * an image, and passes SPTwitter's post result on as a bool through OnTwitterPostSuccess. The
 * result handler is attached only while this component is enabled.
 */
using System;
using UnityEngine;

/// <summary>
/// Posts to Twitter through BaseSingleton's Twitter code and reports each post's result.
/// </summary>
public class TwitterManager : Singleton<TwitterManager>
{
    public event Action<bool> OnTwitterPostSuccess;

    void OnEnable()
    {
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnPostComplete += OnPostComplete;
    }

    void OnDisable()
    {
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnPostComplete -= OnPostComplete;
    }

    public void TwitterPostSend(string message)
    {
        StartCoroutine(Singleton<BaseSingleton>.Instance.TwitterPost(message));
    }

    public void TwitterPostSend(string message, Texture2D texture)
    {
        StartCoroutine(Singleton<BaseSingleton>.Instance.TwitterPost(message, texture));
    }

    void OnPostComplete(TWResult result)
    {
        // Every completion SPTwitter reports while this is enabled raises the event, whether or
        // not the post started here; with no listener the result is dropped.
        if (OnTwitterPostSuccess != null)
            OnTwitterPostSuccess(result.IsSucceeded);
    }
}
