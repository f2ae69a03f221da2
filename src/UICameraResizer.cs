using UnityEngine;
public class UICameraResizer : MonoBehaviour
{
	Camera UICamera;
	float defaultAspect = 16f / 9f;
	public float sizeAt169;

	// Use this for initialization
	public void Start()
	{
		UICamera = GetComponent<Camera>();
		sizeAt169 = UICamera.orthographicSize;
	}

	// Update is called once per frame
	public void Update()
	{
		// Narrower than 16:9 enlarges the orthographic size so the same width stays visible; e.g.
		// at 4:3 the ratio is 0.75 and a size of 5 becomes about 6.67.
		if (UICamera.aspect < defaultAspect)
		{
			var inverse = UICamera.aspect / defaultAspect;
			UICamera.orthographicSize = (sizeAt169 / inverse);
		}
		else
		{
			UICamera.orthographicSize = sizeAt169;
		}
	}
}
