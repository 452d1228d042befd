/*
 * One line of a story script read from XML: scene media, up to two actions with details, speaker,
 * slot, face, text, and up to three choices with their points.
 */
using UnityEngine;

public class StoryData {

    public string bgm;
    public string bgImg;
    public string soundFx;
    public StoryAction action1;
    public StoryAction action2;
    public string action1_detail;
    public string action2_detail;
    public CharacterList who = CharacterList.NONE;
    public CharacterPos position = CharacterPos.NONE;
    public FaceType face = FaceType.COMMON;
    public string name;
    public string ment;

    public string choice1;
	public string choice2;
	public string choice3;
    public int choice1_point;
    public int choice2_point;
    public int choice3_point;
}
