/*
 * Turns a menu's single entry into a back action. On Start it registers Back as the menu's only
 * added command, and choosing that entry optionally logs and then fires backEvent to the listeners
 * set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackButton : MonoBehaviour, IMenuMouseable
{
	public LittleMenu mouseableLittleMenu
	{
		get
		{
			return this.littleMenu;
		}
	}

	private void Start()
	{
		this.game = base.gameObject;
		this.littleMenu.menuCommands.Add(this.Back);
		this.littleMenu.UpdateHighlights();
		this.littleMenu.currentSelection = -1;
	}

	private void Back()
	{
		if (this.logVerbose)
		{
			Debug.Log(this + " has been clicked on");
		}
		this.backEvent.Invoke();
	}

	[SerializeField]
	public UnityEvent backEvent;

	[SerializeField]
	private LittleMenu littleMenu;

	[SerializeField]
	public bool logVerbose;

	private GameObject game;
}
