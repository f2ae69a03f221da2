/*
 * Forwards a Back request to whichever of the assigned menus is enabled.
 */
using UnityEngine;

public class MainMenuSettingsBack : MonoBehaviour
{
    [SerializeField]
    private Menu[] menus;

    public void Back()
    {
        // There should only be one
        int numActive = 0;
        Menu activeMenu = null;
        // A null or empty array logs a warning and returns.
        if(menus == null)
        {
            Debug.LogWarning("No assigned back menus");
            return;
        }
        else if(menus.Length == 0)
        {
            Debug.LogWarning("No assigned back menus");
            return;
        }
        else
        {
            activeMenu = menus[0];
        }

        // When several menus are enabled, the last one in the array wins after a warning; when
        // none is, nothing is forwarded. The preset menus[0] is only a starting value.
        for (int i = 0; i < menus.Length; ++i)
        {
            if (menus[i].enabled)
            {
                numActive++;
                activeMenu = menus[i];
            }
        }

        if(numActive < 1)
        {
            // This shouldn't occur
            Debug.LogWarning("No active menu when attempting to go back");
            return;
        }
        else if(numActive > 1)
        {
            // Might be alright
            Debug.LogWarning("Too many menus active when attempting to go back");
        }

        activeMenu.Back();
    }
}
