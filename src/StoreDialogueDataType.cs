/*
 * Resume point saved per character: story file, day, branch, line index, music, background and
 * charged-file flag.
 */
using UnityEngine;

public class StoreDialogueDataType{

    public string fileName = string.Empty;
    public int day;
    public int choiceType;
    public int storyIdx;
    public string bgm = string.Empty;
    public string bgImg = string.Empty;
    public bool isChargeFile = false;
}
