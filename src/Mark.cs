/*
 * Board mark component that carries one MarkType value. Each boolean property tests for one type,
 * and Hide and Show switch visibility through Visible.
 */
using System;
using UnityEngine;

[Serializable]
public class Mark : MonoBehaviour {
    public MarkType Type;
    
    public bool Miss {
        get { return Type.Equals(MarkType.Miss); }
    }
    public bool Mine {
        get { return Type.Equals(MarkType.Mine); }
    }
    public bool Sonar {
        get { return Type.Equals(MarkType.Sonar); }
    }
    public bool Warning {
        get { return Type.Equals(MarkType.Warning); }
    }
    public bool Wound {
        get { return Type.Equals(MarkType.Wound); }
    }

    public void Hide() {
        this.Visible(false);
    }

    public void Show() {
        this.Visible(true);
    }
}

/// <summary>
/// Kinds of mark; Mark has one boolean property for each value.
/// </summary>
public enum MarkType {
    Mine,
    Miss,
    Sonar,
    Warning,
    Wound
}
