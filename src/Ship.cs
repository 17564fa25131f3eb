/*
 * A placeable, damageable ship on the grid. PositionP, direction and BodyLength give the body
 * cells, the two end points and the ring of buffer cells around it. Unity mouse callbacks are
 * forwarded as events only while InGameController.permissionCollider is true. When HealthProvider
 * reports no HP, it drops all input handlers, shows the ship and raises Dead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ship : MonoBehaviour
{
    #region Поля и свойства
    public enum Orientation { Horizontal, Vertical };
    public string Name;

    /// <summary>
    /// Fake ships skip the transform rotation in the Direction setter.
    /// </summary>
    public bool IsFake = false;
    
    /// <summary>
    /// While true, Direction assignments are ignored.
    /// </summary>
    public bool Fixed;
    
    public Orientation direction;

    public HealthProvider Health;

    #region События

    public event Action<Ship> Dead;
    public event Action<Ship> MouseDown;
    public event Action<Ship> MouseDrag;
    public event Action<Ship> MouseUp;

    #endregion
    
    [Range(1, 5)]
    public int BodyLength;

    public AbilityHandler AbilityHandler
    {
        get
        {
            return GetComponent<AbilityHandler>();
        }
    }

    /// <summary>
    /// The setter clears every MouseDrag subscriber, including PrepareManager's Rotator. Setting it
    /// true reattaches only the self-follow handler.
    /// </summary>
    public bool Dragging
    {
        get
        {
            return MouseDrag != null;
        }

        set
        {
            MouseDrag = null;
            if (value) MouseDrag += SelfMouseDrag;
        }
    }

    public bool On(Point p)
    {
        return p.Between(Bounds.First(), Bounds.Last());
    }

    /// <summary>
    /// Builds the two end cells. A horizontal 3-deck at (2,5) gives (2,5),(4,5), and a vertical one
    /// gives (2,5),(2,3).
    /// </summary>
    public List<Point> Bounds
    {
        get
        {
            return new List<Point>
            {
                NthBodyPoint(0),
                NthBodyPoint(BodyLength - 1)
            };
        }
    }
    #endregion

    public static Ship Fake(int body)
    {
        return new Ship { BodyLength = body, IsFake = true };
    }

    private void SelfMouseDrag(object sender)
    {
        // Picks the Level mouse position variant by length. Lengths outside 1 to 5 don't move.
        switch (BodyLength)
        {
            case 1:
                {
                    this.PositionV(Level.MousePosition);
                    break;
                }
            case 2:
                {
                    this.PositionV(Level.MousePositionTwo);
                    break;
                }
            case 3:
                {
                    this.PositionV(Level.MousePositionThree);
                    break;
                }
            case 4:
                {
                    this.PositionV(Level.MousePositionFour);
                    break;
                }
            case 5:
                {
                    this.PositionV(Level.MousePositionFive);
                    break;
                }
            default:break;
        }
    }

    private void OnMouseDown()
    {
        // All three mouse events are gated the same way.
        if (InGameController.permissionCollider)
        {
            if (MouseDown != null) MouseDown(this);
        }
    }

    private void OnMouseDrag()
    {
        if (InGameController.permissionCollider)
        {
                if (MouseDrag != null) MouseDrag(this);
        }
    }

    public void Highlight(bool val)
    {
        SpriteRenderer[] Sprites = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sprite in Sprites)
        {
            sprite.color = val ? new UnityEngine.Color(1, 1, 0) : new UnityEngine.Color(1, 1, 1);
        }
    }

    public Point SpawnCoords { get; set; }
    
    public Point PositionP { get; set; }

    public bool IsOnField { get; set; }

    public Orientation Direction
    {
        get
        {
            return direction;
        }
        set
        {
            if (!Fixed)
            {
                direction = value;
                if (!IsFake)
                {
                    transform.rotation = GetQuaternion();
                }
                
            }
        }
    }

    private void Awake()
    {
        // An empty subscriber keeps Dead non-null, so Dead(this) is safe to invoke.
        Dead += (s) => { };
        Health = GetComponent<HealthProvider>();
        Health.NoHp += () =>
        {
            // A dead ship drops all input handlers and stays visible.
            MouseUp = null;
            MouseDown = null;
            MouseDrag = null;
            this.Visible(true);
            Dead(this);
        };
    }

    public void Wound()
    {
        // Each call removes one HP.
        Health.Injure(1);
    }
    private void OnMouseUp()
    {
        if (InGameController.permissionCollider)
        {
            if (MouseUp != null) MouseUp(this);
        }
    }


    public void ToggleOrientation()
    {
        var direction = (int)this.direction;
        // XOR with 1 swaps 0 and 1, so Horizontal becomes Vertical and back. The setter ignores it
        // for Fixed ships.
        Direction = (Orientation)(direction ^ 1);
    }

    public Point NthBodyPoint(int n)
    {
        // Horizontal bodies grow in +x and vertical ones in -y from PositionP.
        return direction.Equals(Orientation.Horizontal) ? PositionP.Add(n, 0) : PositionP.Add(0, -n);
    }

    public Quaternion GetQuaternion()
    {
        var startTransform = GetComponent<Transform>().rotation;
        // Horizontal gets -90° around z, vertical gets identity.
        startTransform.eulerAngles = new Vector3(0, 0, -90);
        return direction.Equals(Orientation.Horizontal) ? startTransform : Quaternion.identity;
    }


    public IEnumerable<Point> BufferArea
    {
        get
        {
            // Yields 3 × (BodyLength+2) points, the body plus a one-cell border, with the same
            // axes as NthBodyPoint. A 2-deck gives 12 points.
            Dictionary<Orientation, Func<int, int, Point>> hashMap = new Dictionary<Orientation, Func<int, int, Point>>
            {
                {Orientation.Horizontal, (int x, int y) => PositionP.Add(y, -x)},
                {Orientation.Vertical, (int a, int b) => PositionP.Add(a, -b)}
            };

            for (int x = -1; x <= 1; x++)
            {

                for (int y = -1; y < BodyLength + 1; y++)
                {
                    var f = hashMap[direction];
                    yield return f(x, y);
                }
            }
        }
    }
}
