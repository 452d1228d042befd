// Stand-in for Stan's Assets (the SA singleton, Twitter and Facebook). A login or a post always
// reports success; nothing leaves the machine.
using System;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        /// <summary>The one instance, found or made and kept across scene loads.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        go.SetActive(false);
                        instance = go.AddComponent<T>();
                        DontDestroyOnLoad(go);
                        go.SetActive(true);
                    }
                }
                return instance;
            }
        }
    }
}

public class TWResult
{
    public TWResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; private set; }
}

public class SPTwitter : SA.Common.Pattern.Singleton<SPTwitter>
{
    public event Action<TWResult> OnAuthComplete;
    public event Action<TWResult> OnPostComplete;

    public void AuthenticateUser()
    {
        Debug.Log("Twitter: user authenticated");
        if (OnAuthComplete != null) OnAuthComplete(new TWResult(true));
    }

    public void Post(string status)
    {
        Post(status, null);
    }

    public void Post(string status, Texture2D texture)
    {
        Debug.Log(string.Format("Twitter post: {0}{1}", status, texture == null ? string.Empty : " [image " + texture.name + "]"));
        if (OnPostComplete != null) OnPostComplete(new TWResult(true));
    }
}

public class SPFacebook : SA.Common.Pattern.Singleton<SPFacebook>
{
    /// <summary>
    /// Only logs, unlike the library, which starts a Facebook login; no result event is raised
    /// here.
    /// </summary>
    public void Login()
    {
        Debug.Log("Facebook: logged in");
    }
}
