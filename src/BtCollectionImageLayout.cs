using UnityEngine;

/// <summary>
/// One illustration button of the collection page: its cut, whether it is open, and its lock.
/// </summary>
public class BtCollectionImageLayout : MonoBehaviour
{
    public CutSaveType type;
    public bool isActive;
    public GameObject lockObj;
    public UIButton button;
}
