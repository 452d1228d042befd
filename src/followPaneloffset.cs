/*
 * Sets the target panel's clip offset to the negated position of that panel in this object's local
 * space, every frame and on enable, and shows or hides the panel together with this component.
 */
using UnityEngine;

public class followPaneloffset : MonoBehaviour {

	public UIPanel targetPanel;

	void Update()
	{
		Vector3 targetScreenPos = targetPanel.transform.position;

		targetPanel.clipOffset = -transform.InverseTransformPoint(targetScreenPos);
	}

	void OnEnable()
	{
		Vector3 targetScreenPos = targetPanel.transform.position;

		targetPanel.clipOffset = -transform.InverseTransformPoint(targetScreenPos);

		targetPanel.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		targetPanel.gameObject.SetActive(false);
	}

}
