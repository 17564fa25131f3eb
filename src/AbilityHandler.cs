using UnityEngine;

/// <summary>
/// Holds the ship's ability; null when the ship has none or has used it.
/// </summary>
public class AbilityHandler : MonoBehaviour
{
    public ActiveAbility Ability { get; set; }
}
