using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A scene on the stack: its name and root object.
/// </summary>
public class BCSceneInfo
{
    public string name;
    public GameObject scene;
}

/// <summary>
/// Keeps the stack of scenes. A pushed scene covers the one below, which stays loaded but
/// inactive; the Android back key closes the top layer first, then the current scene.
/// </summary>
public class BCSceneManager : MonoBehaviour
{
    public enum ACTION
    {
        ACTION_NONE, ACTION_PUSH, ACTION_REPLACE, ACTION_POPFORNAME
    }

    private static BCSceneManager instance;

    public static BCSceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("BCSceneManager");
                instance = obj.AddComponent<BCSceneManager>();
                DontDestroyOnLoad(obj);
            }
            return instance;
        }
    }

    public event Action<string> SceneChageStart;
    public event Action<string> SceneChageEnd;
    public event Action Exit;

    /// <summary>Seconds between SceneChageStart and the change itself.</summary>
    public float sceneChageStartDelay { get; set; }

    /// <summary>Unloads the loaded resources after each change.</summary>
    public bool resourceAutoUnLoad { get; set; }

    private List<BCSceneInfo> sceneStack = new List<BCSceneInfo>();
    private string loadingSceneName;

    public void Action(ACTION action, string sceneName, Dictionary<string, object> data = null)
    {
        if (action == ACTION.ACTION_NONE) return;

        if (SceneChageStart != null)
            SceneChageStart(sceneName);

        StartCoroutine(ChangeScene(action, sceneName, data));
    }

    IEnumerator ChangeScene(ACTION action, string sceneName, Dictionary<string, object> data)
    {
        yield return new WaitForSeconds(sceneChageStartDelay);

        switch (action)
        {
            case ACTION.ACTION_PUSH:
                if (sceneStack.Count > 0)
                    sceneStack[sceneStack.Count - 1].scene.SetActive(false);
                LoadScene(sceneName, data);
                break;

            case ACTION.ACTION_POPFORNAME:
                if (IsContainsScene(sceneName))
                {
                    while (sceneStack[sceneStack.Count - 1].name != sceneName)
                        UnloadTop();
                    if (data == null)
                    {
                        sceneStack[sceneStack.Count - 1].scene.SetActive(true);
                        break;
                    }
                }
                // A scene that is not on the stack, or one handed data, is loaded anew in place of the current one.
                goto case ACTION.ACTION_REPLACE;

            case ACTION.ACTION_REPLACE:
                if (sceneStack.Count > 0)
                    UnloadTop();
                LoadScene(sceneName, data);
                break;
        }

        if (resourceAutoUnLoad)
            Resources.UnloadUnusedAssets();

        if (SceneChageEnd != null)
            SceneChageEnd(sceneName);
    }

    void LoadScene(string sceneName, Dictionary<string, object> data)
    {
        loadingSceneName = sceneName;
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        if (loadingSceneName != null)
        {
            loadingSceneName = null;
            Debug.LogError("No BCScene in the scene " + sceneName);
            return;
        }
        sceneStack[sceneStack.Count - 1].scene.GetComponent<BCScene>().StartWithData(data);
    }

    /// <summary>A loading scene's BCScene wakes first and is put on the stack before the rest of the scene.</summary>
    public void AddLoadedScene(BCScene scene)
    {
        if (loadingSceneName == null) return;
        sceneStack.Add(new BCSceneInfo { name = loadingSceneName, scene = scene.gameObject });
        loadingSceneName = null;
    }

    void UnloadTop()
    {
        BCSceneInfo top = sceneStack[sceneStack.Count - 1];
        sceneStack.RemoveAt(sceneStack.Count - 1);
        top.scene.SetActive(false);
        Destroy(top.scene);
    }

    /// <summary>Leaves the current scene for the one below it; on the last scene the app exits.</summary>
    public void PopScene()
    {
        if (sceneStack.Count > 1)
        {
            Action(ACTION.ACTION_POPFORNAME, sceneStack[sceneStack.Count - 2].name);
        }
        else if (Exit != null)
        {
            Exit();
        }
    }

    public BCSceneInfo CurrentScene()
    {
        return sceneStack.Count > 0 ? sceneStack[sceneStack.Count - 1] : null;
    }

    public bool IsContainsScene(string sceneName)
    {
        return sceneStack.Exists(s => s.name == sceneName);
    }

    public void LogStack()
    {
        Debug.Log("Scene stack: " + string.Join(" > ", sceneStack.ConvertAll(s => s.name).ToArray()));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && sceneStack.Count > 0)
        {
            BCScene scene = sceneStack[sceneStack.Count - 1].scene.GetComponent<BCScene>();
            if (scene._activeLayers.Count > 0)
                scene._activeLayers[scene._activeLayers.Count - 1].EndLayer();
            else
                scene.BackPressed();
        }
    }
}
