/*
 * Once the gardener's brain knows the first hat is unavailable, moves both hats' homes: the first
 * to a pin and the second onto the head. It then deactivates the hat job. hatsSwapped makes this
 * happen once. Start resolves every named object from the registry, and Update retries the
 * knowledge lookups until both succeed.
 */
using UnityEngine;

public class Gardener : MonoBehaviour
{
	[HideInInspector]
	public Brain brain;
	public string firstHatPinName;
	[HideInInspector]
	public PropHome firstHatPin;
	public string secondHatHeadPinName;
	[HideInInspector]
	public PropHome secondHatOnHead;

	public string firstHatName;
	[HideInInspector]
	public Prop firstHat;
	public string secondHatName;
	[HideInInspector]
	public Prop secondHat;

	public string hatJobName;
	[HideInInspector]
	Job hatJob;

	[HideInInspector]
	KnowsProp firstHatKnowsItem;
	[HideInInspector]
	KnowsProp secondHatKnowsItem;

	[HideInInspector]
	public bool hatsSwapped;

	void Awake()
	{

	}

	void Start()
	{
		brain = GetComponentInParent<Brain>();
		hatJob = GameCollections.GetRegisteredObject<Job>(hatJobName);
		firstHat = GameCollections.GetRegisteredObject<Prop>(firstHatName);
		secondHat = GameCollections.GetRegisteredObject<Prop>(secondHatName);
		firstHatPin = GameCollections.GetRegisteredObject<PropHome>(firstHatPinName);
		secondHatOnHead = GameCollections.GetRegisteredObject<PropHome>(secondHatHeadPinName);
	}

	private void Update()
	{
		// Retried every frame while null, so a lookup that fails now can still succeed on a later
		// frame.
		if (firstHatKnowsItem == null)
		{
			firstHatKnowsItem = brain.knows.GetKnowsProp(firstHat);
		}
		if (secondHatKnowsItem == null)
		{
			secondHatKnowsItem = brain.knows.GetKnowsProp(secondHat);
		}
		if (firstHatKnowsItem != null && secondHatKnowsItem != null && firstHatKnowsItem.unavailable && !hatsSwapped)
		{
			firstHatKnowsItem.ChangeHome(firstHatPin);
			secondHatKnowsItem.ChangeHome(secondHatOnHead);
			hatsSwapped = true;
			hatJob.gameObject.SetActive(false);
		}
	}

}
