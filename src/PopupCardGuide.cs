/*
 * A popup layer that adds nothing of its own to BCLayer.
 */
using UnityEngine;

public class PopupCardGuide : BCLayer
{
}
