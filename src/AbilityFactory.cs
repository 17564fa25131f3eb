using System;
using UnityEngine;

/// <summary>
/// Makes abilities by class name, as Bot.Parse finds bots; an empty name means none.
/// </summary>
public class AbilityFactory : MonoBehaviour
{
    public ActiveAbility Create(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;

        Type type = Type.GetType(name, throwOnError: true, ignoreCase: true);
        return (ActiveAbility)Activator.CreateInstance(type);
    }
}
