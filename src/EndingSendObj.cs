/*
 * Pairs a character with an ending type so both can travel as one object.
 */
using UnityEngine;

public class EndingSendObj
{
    public CharacterType characterData;
    public EndingType endingType;
}
