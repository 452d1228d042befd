using UnityEngine;
/// <summary>
/// Button handlers for the night room; all four bodies are empty, so the buttons do nothing.
/// </summary>
public class ActionManager : MonoBehaviour
{
    /// <summary>
    /// story button
    /// </summary>
    public void OnClickBtStory()
    {
    }

    /// <summary>
    /// sleep button
    /// </summary>
    public void OnClickBtSleep()
    {
    }

    /// <summary>
    /// Skinship button
    /// </summary>
    public void OnClickBtSkinship()
    {
    }

    /// <summary>
    /// Like it button
    /// </summary>
    public void OnClickBtLike()
    {
    }
}
