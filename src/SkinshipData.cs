/// <summary>
/// One skinship reaction: the action text, then the face, the line and its voice.
/// </summary>
public class SkinshipData
{
    public CharacterList who;
    public string actionDescription;
    public FaceType face;
    public string ment;
    public string voiceFileName;
}
