using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One subtitle line: from its time (seconds into the voice) it shows until the next one.
/// </summary>
public class SubTitleData
{
    public string audioId;
    public float time;
    public string text;
}

/// <summary>
/// Shows the subtitles of the voice playing (Resources Xml/SubTitle).
/// </summary>
public class DV_VoiceSubTitle : Singleton<DV_VoiceSubTitle>
{
    public UILabel labelSubTitle;

    private List<SubTitleData> listSubTitle;
    private List<SubTitleData> currentLines = new List<SubTitleData>();
    private AudioObject audioObject;

    void Awake()
    {
        listSubTitle = XmlParser.Read<SubTitleData>("Xml/SubTitle");
    }

    public void PlaySubtitle(string audioId, AudioObject _audioObject)
    {
        audioObject = _audioObject;
        currentLines = listSubTitle.FindAll(s => s.audioId == audioId);
        labelSubTitle.gameObject.SetActive(true);
        ShowLine();
    }

    /// <summary>The line stays on screen, no longer following the voice.</summary>
    public void StopSubTitle()
    {
        audioObject = null;
    }

    public void OffSubTitle()
    {
        audioObject = null;
        labelSubTitle.text = string.Empty;
        labelSubTitle.gameObject.SetActive(false);
    }

    void Update()
    {
        if (audioObject != null)
            ShowLine();
    }

    void ShowLine()
    {
        if (audioObject == null) return;
        string text = string.Empty;
        foreach (SubTitleData line in currentLines)
        {
            if (line.time <= audioObject.audioTime)
                text = line.text;
        }
        labelSubTitle.text = text;
    }
}
