/*
 * Mission data parsed from JSON. FieldConfigs lazily parses "Fields/" plus each id, anew on every
 * enumeration.
 */
using System.Collections.Generic;

public class Mission
{
    public int ID;
    public int[] FieldIDs;
    public ShipParams[] BotShips;
    public ShipParams[] PlayerShips;
    public int Limit;
    public string Difficulty;

    public IEnumerable<FieldConfig> FieldConfigs{
        get
        {
            foreach (var i in FieldIDs)
            {
                JSONHelper<FieldConfig> manager = new JSONHelper<FieldConfig>();
                yield return manager.ParseFrom("Fields/" + i);
            }
        }
    }
}
