/*
 * Plain data for one ship entry: name, ability, direction text and count.
 */
using System;
using Newtonsoft.Json;

public class ShipParams
{
    public String Name;
    public String Ability;
    public String Direction;
    public int Count;
}
