/*
 * Uses CutManager behaviour unchanged and adds no members of its own.
 */
using UnityEngine;

public class MinicutManager : CutManager
{
  
}
