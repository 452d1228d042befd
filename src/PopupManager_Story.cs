/*
 * Adds the note-buying popup reference to the popup manager used in story scenes.
 */
using UnityEngine;

public class PopupManager_Story : PopupManager
{
    /// <summary>
    /// StoryBoxManager opens this when the hint is not yet bought.
    /// </summary>
    public GameObject PopupIsBuyNoteObj;
}
