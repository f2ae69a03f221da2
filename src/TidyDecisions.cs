/// <summary>
/// How a person means to tidy a prop: a prop left in a switcheroo zone is put in that zone's
/// matching home.
/// </summary>
public class TidyDecisions
{
    public SwitcherooAdoptGroup switcherooGroup;
    public PropHome switcherooHome;

    public void SetAsSwitcherooZoneProp(SwitcherooAdoptGroup group, PropHome propHome)
    {
        switcherooGroup = group;
        switcherooHome = propHome;
    }
}
