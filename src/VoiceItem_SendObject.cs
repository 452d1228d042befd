/// <summary>
/// The voice item handed to the buy popup.
/// </summary>
public class VoiceItem_SendObject
{
    public AudioData audioData;
    public CharacterList who;
}
