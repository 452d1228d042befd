/*
 * Sets the assigned panel's depth to four when ChangePanelDepth runs.
 */
using UnityEngine;

public class InvitationManager : MonoBehaviour
{
	/// <summary>
	/// Must be set before ChangePanelDepth is called.
	/// </summary>
	public UIPanel panel;
	public InvitationManager ()
	{
	}

	public void ChangePanelDepth(){
		panel.depth = 4;
	}
}
