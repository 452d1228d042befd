// Stand-in for the asset-bundle downloader. The bundle server is a folder (stubs/AssetBundleServer,
// addressed by Strings.URL_ASSETBUNDLE); each bundle file lists the assets it holds, one
// "Type name [seconds]" a line. The art and sound are missing, so an asset is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundleManager : Singleton<AssetBundleManager>
{
    public delegate void OnDownLoadProgress(float progress, int index, int totalSize);
    public delegate void OnDownLoadNotification();

    public OnDownLoadProgress downloadProgress;
    public OnDownLoadNotification downloadComplete;
    public OnDownLoadNotification downloadFailed;

    readonly Dictionary<string, string> assetTypes = new Dictionary<string, string>();
    readonly Dictionary<string, float> soundSeconds = new Dictionary<string, float>();
    readonly Dictionary<string, UnityEngine.Object> made = new Dictionary<string, UnityEngine.Object>();

    /// <summary>Seconds each bundle takes to arrive.</summary>
    const float secondsPerBundle = 0.1f;

    /// <summary>Fetches the bundles in order, reporting each; one that can't be had stops the request.</summary>
    public IEnumerator assetBundleRequestArray(string[] urls, int version)
    {
        for (int i = 0; i < urls.Length; i++)
        {
            string path = new Uri(urls[i]).LocalPath;
            yield return new WaitForSeconds(secondsPerBundle);
            if (!File.Exists(path))
            {
                Debug.LogError("Bundle download failed: " + urls[i]);
                if (downloadFailed != null) downloadFailed();
                yield break;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) continue;
                assetTypes[parts[1]] = parts[0];
                if (parts.Length > 2) soundSeconds[parts[1]] = float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
            }
            if (downloadProgress != null) downloadProgress((float)(i + 1) / urls.Length, i + 1, urls.Length);
        }
        Debug.Log(string.Format("Bundles loaded: {0} (version {1})", urls.Length, version));
        if (downloadComplete != null) downloadComplete();
    }

    /// <summary>The asset of that name and type from the loaded bundles; null if none holds it.</summary>
    public UnityEngine.Object getObject(string name, Type type)
    {
        if (!assetTypes.TryGetValue(name, out string listed) || listed != type.Name) return null;
        if (made.TryGetValue(name, out UnityEngine.Object asset)) return asset;
        if (type == typeof(AudioClip))
            asset = AudioClip.Create(name, (int)(soundSeconds.TryGetValue(name, out float s) ? s * 44100 : 44100), 1, 44100, false);
        else
        {
            var texture = new Texture2D(4, 4) { name = name };
            asset = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, 4, 4), Vector2.zero) : (UnityEngine.Object)texture;
        }
        made[name] = asset;
        return asset;
    }
}
