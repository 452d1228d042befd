/*
 * Plain profile record for one character, which collectionViewLayout reads to fill its labels.
 */
using UnityEngine;

public class ProfileData
{
    public CharacterList who;
    public string name;
    public string age;
    public string work;
    public string workLength;
    public string hashTag;
}
