/// <summary>
/// Plain data holder for an activity's id, name, description, icon and state.
/// </summary>
public class Activity
{
    public int ID = 0;
    public string Name;
    public string Desc;
    public string Icon;
    public int State = 0;
}
