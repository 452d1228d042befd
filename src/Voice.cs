/*
 * On Start, makes one itemDataPrefab instance under parentOfItems for each row of the book table
 * and then the song table, and hands each ItemData the current character, its type, its row index
 * and this scene. The grid is laid out once, after all rows exist.
 */
using UnityEngine;

/// <summary>
/// The sleep scene: the character's book and song voices, one row each, to play or buy.
/// </summary>
public class Voice : BCScene
{
    public PopupManager_Voice popupManager;

    public Transform parentOfItems;
    public GameObject itemDataPrefab;
    public UIGrid grid;

    void Start()
    {
        CharacterList who = Singleton<SaveData>.Instance.who;

        ItemType[] itemTypes = { ItemType.BOOK, ItemType.SONG };
        foreach (ItemType itemType in itemTypes)
        {
            // (int)itemType - 1 picks the list, so books read listAudioData[0] only while
            // ItemType.BOOK is 1 and SONG is 2; GetData must already have filled it.
            for (int i = 0; i < Singleton<GetXmlData>.Instance.listAudioData[(int)itemType - 1].Count; i++)
            {
                GameObject instance = Instantiate(itemDataPrefab);
                instance.transform.parent = parentOfItems;
                // Position and scale are reset after parenting because assigning transform.parent
                // keeps the world position and scale.
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;

                instance.GetComponent<ItemData>().SetValue(who, itemType, i, this);
            }
        }

        grid.Reposition();
    }
}
