/*
 * Stacks child RectTransforms downward from the top, spacing each by its scaled height plus
 * padding, whenever the list is enabled or refreshed.
 */
using UnityEngine;

public class UIList : MonoBehaviour
{
	public void Awake()
	{
		this.rt = base.GetComponent<RectTransform>();
	}

	public void OnEnable()
	{
		this.Refresh();
	}

	public void Refresh()
	{
		if (this.rt == null)
		{
			this.rt = base.GetComponent<RectTransform>();
		}
		float offset = 0f;
		for (int i = 0; i < this.rt.childCount; i++)
		{
			RectTransform child = this.rt.GetChild(i).GetComponent<RectTransform>();
			child.anchoredPosition = new Vector2(0f, -offset);
			// Children 40 and 60 tall with padding 10 sit at y 0 and y -50.
			float height = child.rect.height * child.localScale.y;
			offset += height + this.padding;
		}
	}

	private RectTransform[] elements;

	[SerializeField]
	private float padding;

	private RectTransform rt;
}
