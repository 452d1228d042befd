/*
 * Applies every look slot of the chosen set to the character, reading each value from save data,
 * then activates the object so the preview becomes visible.
 */
using UnityEngine;

public class CharacterManager_Preview : CharacterManager
{
    public void SetLookPreview(int _setId)
    {
        for (int i = 0; i < spriteLook.Length; i++)
        {
            // The loop index is cast straight to the item type, so spriteLook's order must follow
            // LookChangeItemType.
            LookChangeItemType itemType = (LookChangeItemType)i;
            SetLook(itemType, Singleton<SaveData>.Instance.characterdata[who].GetLookChangeItemValue(itemType, _setId));
        }

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }

    protected override void SetLook(LookChangeItemType _itemType, int _id)
    {
        base.SetLook(_itemType, _id);
    }
}
