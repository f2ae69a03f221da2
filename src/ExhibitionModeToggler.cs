/*
 * On Start in exhibition mode, activates one optional object and deactivates the other; outside
 * that mode neither is touched.
 */
using UnityEngine;

public class ExhibitionModeToggler : MonoBehaviour
{
	private void Start()
	{
		if (GameSettings.currentSettings.isInExhibitionMode)
		{
			if (this.onDuringExhibition)
			{
				this.onDuringExhibition.SetActive(true);
			}
			if (this.offDuringExhibition)
			{
				this.offDuringExhibition.SetActive(false);
			}
		}
	}

	public GameObject onDuringExhibition;

	public GameObject offDuringExhibition;
}
