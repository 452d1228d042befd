using UnityEngine;

/// <summary>
/// Draws a character from its parts (body, face, eyebrow, hair, accessories): each part's image
/// comes from the LookChange table for the outfit worn and the face shown.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    public CharacterList who;
    /// <summary>One sprite per part, in LookChangeItemType order.</summary>
    public UI2DSprite[] spriteLook;
    public Animator ani;

    const string aniName_Idle = "IdleAni";

    public void Who(CharacterList _who)
    {
        who = _who;
        SetLookFull();
        ani.Play(aniName_Idle);
    }

    /// <summary>A story line names its speaker; the picture changes only for another character.</summary>
    public void StoryWho(CharacterList _who)
    {
        if (who != _who)
        {
            Who(_who);
        }
    }

    /// <summary>Every part as the character wears it now.</summary>
    public void SetLookFull()
    {
        CharacterType characterData = Singleton<SaveData>.Instance.characterdata[who];
        for (int i = 0; i < spriteLook.Length; i++)
        {
            LookChangeItemType itemType = (LookChangeItemType)i;
            SetLook(itemType, characterData.GetLookChangeItemValue(itemType));
        }
    }

    /// <summary>A part with no row for that id (such as -1, no accessory) is hidden.</summary>
    protected virtual void SetLook(LookChangeItemType _itemType, int _id)
    {
        UI2DSprite sprite = spriteLook[(int)_itemType];
        LookChangeData data = Singleton<GetXmlData>.Instance.listLookChangeData.Find(d => d.character == who && d.type == _itemType && d.id == _id);

        sprite.gameObject.SetActive(data != null);
        if (data != null)
        {
            sprite.sprite2D = Singleton<BaseSingleton>.Instance.GetImageFromBundle(data.imageName);
            sprite.transform.localPosition = new Vector2(data.posX, data.posY);
        }
    }

    /// <summary>The face part's id is the face's value.</summary>
    public void ChangeFace(FaceType face)
    {
        SetLook(LookChangeItemType.FACE, (int)face);
    }

    /// <summary>Half transparent while isAlpha is set.</summary>
    public void CharacterAlpha(bool isAlpha)
    {
        for (int i = 0; i < spriteLook.Length; i++)
        {
            spriteLook[i].color = new Color(1f, 1f, 1f, isAlpha ? 0.5f : 1f);
        }
    }
}
