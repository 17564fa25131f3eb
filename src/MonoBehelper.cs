/*
 * Extension shortcuts for a MonoBehaviour's GameObject active state and transform position. The
 * setters return the value they were given.
 */
using UnityEngine;

public static class MonoBehelper
{
    public static bool Visible(this MonoBehaviour obj)
    {
        // activeSelf ignores the parents, so an object under an inactive parent still reports
        // visible.
        return obj.gameObject.activeSelf;
    }

    public static bool Visible(this MonoBehaviour obj, bool value)
    {
        obj.gameObject.SetActive(value);
        return value;
    }

    public static void ToggleVisibility(this MonoBehaviour obj)
    {
        obj.gameObject.SetActive(!obj.gameObject.activeSelf);
    }

    public static Vector3 PositionV(this MonoBehaviour obj)
    {
        return obj.transform.position;
    }

    public static Vector3 PositionV(this MonoBehaviour obj, Vector3 val)
    {
        obj.transform.position = val;
        return val;
    }
}
