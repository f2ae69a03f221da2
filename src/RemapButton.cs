/*
 * Mouse-clickable hook: at Start it adds Remap to its littleMenu's commands, so selecting it
 * starts rebinding on the linked row, optionally logging the click.
 */
using UnityEngine;

public class RemapButton : MonoBehaviour, IMenuMouseable
{
    public LittleMenu littleMenu;
    public bool logVerbose;
    public RebindableMenuOption rebindMenuOption;

    public LittleMenu mouseableLittleMenu
    {
      get
      {
        return this.littleMenu;
      }
    }

    private void Start() => this.littleMenu.menuCommands.Add(this.Remap);

    private void Remap()
    {
        if (this.logVerbose)
            Debug.Log(this + " has been clicked on");
        this.rebindMenuOption.StartToRebind();
    }
}
