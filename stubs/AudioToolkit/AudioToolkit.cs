// Stand-in for the audio toolkit (AudioController and its categories, items and playing objects).
// There is no sound device: a playing object counts its time against its clip's length and ends.
// An ended or stopped object is kept, inactive, with its time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    /// <summary>The scene's instance of T.</summary>
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            return instance;
        }
    }
}

public class AudioCategory
{
    public string Name;
    public AudioItem[] AudioItems = new AudioItem[0];
    public float Volume { get; set; } = 1f;

    public override string ToString() { return Name; }
}

public class AudioSubItem
{
    public AudioClip Clip;
}

public class AudioItem
{
    public enum LoopMode
    {
        DoNotLoop,
        LoopSubitem,
    }

    public string Name;
    public LoopMode Loop;
    public AudioSubItem[] subItems = { new AudioSubItem() };
    public AudioCategory category { get; internal set; }
}

public class AudioObject : MonoBehaviour
{
    public static event Action<string, AudioCategory> EndAudioOfCategory;

    internal AudioItem item;
    internal bool stopped;
    public float volume;

    public string audioID { get { return item.Name; } }
    public double audioTime { get; set; }

    internal bool isPlaying { get { return !stopped; } }

    void Update()
    {
        if (stopped) return;
        audioTime += Time.deltaTime;
        float length = item.subItems[0].Clip.length;
        if (audioTime < length) return;
        if (item.Loop == AudioItem.LoopMode.LoopSubitem && length > 0f)
        {
            audioTime %= length;
            return;
        }
        stopped = true;
        gameObject.SetActive(false);
        if (EndAudioOfCategory != null) EndAudioOfCategory(audioID, item.category);
    }
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public static event Action<AudioCategory, string> StartAudioOfCategory;
    public static event Action<string, AudioCategory> EndAudioOfCategory;

    public List<AudioCategory> AudioCategories = new List<AudioCategory>();
    readonly List<AudioObject> playing = new List<AudioObject>();
    AudioObject currentMusic;

    public AudioCategory _GetCategory(string name)
    {
        return AudioCategories.Find(c => c.Name == name);
    }

    public AudioItem _GetAudioItem(string audioID)
    {
        foreach (AudioCategory category in AudioCategories)
            foreach (AudioItem item in category.AudioItems)
                if (item.Name == audioID) return item;
        return null;
    }

    public static AudioCategory GetCategory(string name) { return Instance._GetCategory(name); }

    public static AudioItem GetAudioItem(string audioID) { return Instance._GetAudioItem(audioID); }

    public static void AddToCategory(AudioCategory category, AudioItem audioItem)
    {
        audioItem.category = category;
        var items = new List<AudioItem>(category.AudioItems) { audioItem };
        category.AudioItems = items.ToArray();
    }

    public static AudioObject Play(string audioID)
    {
        return Instance.Begin(audioID, 1f, 0f);
    }

    /// <summary>Music plays alone: the music playing before stops.</summary>
    public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        AudioController controller = Instance;
        if (controller.currentMusic != null && controller.currentMusic.isPlaying) Stop(controller.currentMusic.audioID);
        // delay is ignored and volume is only stored on the object, so the new music starts at
        // once, unlike the toolkit, which waits delay seconds before playing.
        controller.currentMusic = controller.Begin(audioID, volume, startTime);
        return controller.currentMusic;
    }

    public static AudioObject GetCurrentMusic()
    {
        AudioObject music = Instance.currentMusic;
        return music != null && music.isPlaying ? music : null;
    }

    AudioObject Begin(string audioID, float volume, float startTime)
    {
        AudioItem item = _GetAudioItem(audioID);
        if (item == null || item.subItems[0].Clip == null)
        {
            Debug.Log(string.Format("Audio '{0}': no clip to play", audioID));
            return null;
        }
        var go = new GameObject("AudioObject " + audioID);
        go.transform.parent = transform;
        AudioObject obj = go.AddComponent<AudioObject>();
        obj.item = item;
        obj.volume = volume;
        obj.audioTime = startTime;
        playing.RemoveAll(o => !o.isPlaying);
        playing.Add(obj);
        if (StartAudioOfCategory != null) StartAudioOfCategory(item.category, audioID);
        return obj;
    }

    public static bool IsPlaying(string audioID)
    {
        return Instance.playing.Exists(o => o.isPlaying && o.audioID == audioID);
    }

    public static List<AudioObject> GetPlayingAudioObjectsInCategory(string categoryName)
    {
        return Instance.playing.FindAll(o => o.isPlaying && o.item.category.Name == categoryName);
    }

    public static void Stop(string audioID)
    {
        foreach (AudioObject o in Instance.playing.ToArray())
            if (o.isPlaying && o.audioID == audioID) End(o);
    }

    public static void StopCategory(string categoryName, float fadeOut = 0f)
    {
        // fadeOut is ignored: every matching object ends at once, unlike the toolkit, which fades
        // them out over that many seconds.
        foreach (AudioObject o in GetPlayingAudioObjectsInCategory(categoryName)) End(o);
    }

    static void End(AudioObject o)
    {
        o.stopped = true;
        o.gameObject.SetActive(false);
        if (EndAudioOfCategory != null) EndAudioOfCategory(o.audioID, o.item.category);
    }

}
