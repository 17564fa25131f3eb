/// <summary>
/// Holds the last loaded mission in Current, parsed from "Missions/" plus the id or name; each Load
/// replaces it.
/// </summary>
public static class MissionFactory
{
    public static Mission Current;

    public static void Load(int id)
    {
        Load(id.ToString());
    }

    public static void Load(string name)
    {
        JSONHelper<Mission> manager = new JSONHelper<Mission>();
        Current = manager.ParseFrom("Missions/" + name);
    }
}
