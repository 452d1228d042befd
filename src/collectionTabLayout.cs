/*
 * Base component for a collection tab, holding the character it shows.
 */
using UnityEngine;
using SA.Common.Pattern;

public class collectionTabLayout : MonoBehaviour {

	public CharacterList who;
}
