/*
 * Each frame, shows the dragging emote exactly while the dragger reports strain.
 */
using UnityEngine;

public class GooseFeelings : MonoBehaviour
{
	public SingleEmoter draggingEmoter;

	private Goose goose;

	private void Start()
	{
		goose = GetComponent<Goose>();
	}

	public void Update()
	{
		draggingEmoter.SetEnabled(goose.dragger.isStrained);
	}
}
