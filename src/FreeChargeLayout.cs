using UnityEngine;

/// <summary>
/// A free-charge button; its type picks the offerwall or the video.
/// </summary>
public class FreeChargeLayout : MonoBehaviour
{
    public FreeChargeType freeChargeType;
}
