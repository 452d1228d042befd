using UnityEngine;

/// <summary>
/// The collection scene: the first boy's page on entry, a tab for each boy, the fifth tab locked
/// by the same rule as the fifth boy on the phone.
/// </summary>
public class Collection : BCScene
{
    public collectionViewLayout viewLayout;
    public collectionTabLayout_Boy5 tabBoy5;

    void Start()
    {
        viewLayout.SetProfile(CharacterList.BOY1);
        tabBoy5.SetActive(IconSelect_Boy5.IsUnlocked());
    }

    public void OnClickTab(collectionTabLayout tab)
    {
        viewLayout.SetProfile(tab.who);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }
}
