using System;
using UnityEngine;

/// <summary>
/// Hit points of a ship: one per deck, taken at Awake. NoHp is raised once, when they run out.
/// </summary>
public class HealthProvider : MonoBehaviour
{
    public event Action NoHp;

    private int _hp;

    void Awake()
    {
        _hp = GetComponent<Ship>().BodyLength;
    }

    public bool Alive
    {
        get { return _hp > 0; }
    }

    public bool Dead
    {
        get { return !Alive; }
    }

    public void Injure(int damage)
    {
        if (Dead)
            return;

        _hp = Math.Max(0, _hp - damage);

        if (Dead && NoHp != null)
            NoHp();
    }
}
