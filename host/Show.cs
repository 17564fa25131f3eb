// The host's `show`: what the scene would draw, as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Show
{
    /// <summary>
    /// The scene's name, the active panel's Type, every active Text and Button (a greyed one marked,
    /// with the images lit inside it), other active images, each active Field as a grid and each
    /// ship not on a field.
    /// </summary>
    public static string Scene()
    {
        var text = new StringBuilder();
        List<GameObject> active = Engine.SceneObjects.Where(go => go.activeInHierarchy).ToList();

        text.AppendLine("scene " + Engine.SceneName);
        if (PanelHolder.Current != null && PanelHolder.Current.gameObject.activeInHierarchy)
            text.AppendLine("panel " + PanelHolder.Current.Type);

        foreach (GameObject go in active)
        {
            Text label = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            if (label != null && label.text.Trim() != "")
                text.AppendLine("text " + go.name + ": " + label.text);
            if (button != null)
                text.AppendLine("button " + go.name + (image.material != null ? " (grey)" : "") + Lit(go));
            else if (image != null && go.GetComponentInParentButton() == null)
                text.AppendLine("image " + go.name);
        }

        foreach (Field field in active.Select(go => go.GetComponent<Field>()).Where(f => f != null && f.Grid != null))
            text.Append(Grid(field));

        foreach (Ship ship in active.Select(go => go.GetComponent<Ship>()).Where(s => s != null && !s.IsOnField))
            text.AppendLine("ship " + ship.name + " at " + ship.transform.position + " " + ship.AbilityHandler.Ability);

        return text.ToString();
    }

    private static string Lit(GameObject button)
    {
        string[] lit = button.GetComponentsInChildren<Image>().Skip(1).Select(i => i.gameObject.name).ToArray();
        return lit.Length == 0 ? "" : " [" + string.Join(" ", lit) + "]";
    }

    private static GameObject GetComponentInParentButton(this GameObject go)
    {
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            if (t.GetComponent<Button>() != null)
                return t.gameObject;
        return null;
    }

    /// <summary>
    /// '.' untouched water, '#' a visible ship cell, 'x' a hit, 'o' a miss, ' ' a dead cell, 's' and
    /// 'w' a sonar and a warning mark, a digit the tile painted in the map editor.
    /// </summary>
    private static string Grid(Field field)
    {
        var marks = Engine.SceneObjects
            .Where(go => go.activeInHierarchy && go.GetComponent<Mark>() != null)
            .Select(go => go.GetComponent<Mark>())
            .Where(m => m.Sonar || m.Warning)
            .ToList();
        Vector3 cell = field.Grid[0, 0].GetComponent<BoxCollider2D>().bounds.size;
        var text = new StringBuilder();
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "field {0} at {1}, cell {2:F2}",
            field.name, field.transform.position, cell.x));
        for (int y = 0; y < field.Height; y++)
        {
            text.Append("  ");
            for (int x = 0; x < field.Width; x++)
                text.Append(Char(field.Grid[y, x], marks));
            text.AppendLine();
        }
        foreach (Ship ship in field.Ships.Where(s => s.gameObject.activeInHierarchy && s.AbilityHandler.Ability != null))
            text.AppendLine("  " + ship.AbilityHandler.Ability + " on the ship at " + ship.PositionP);
        return text.ToString();
    }

    private static char Char(Cell c, List<Mark> marks)
    {
        if (c.Dead)
            return ' ';
        if (!c.SupportsShot)
            return c.HasShip ? 'x' : 'o';
        if (c.HasShip && c.Ship.gameObject.activeInHierarchy)
            return '#';
        Vector3 p = c.transform.position;
        Mark mark = marks.FirstOrDefault(m => Math.Abs(m.transform.position.x - p.x) < 0.01f && Math.Abs(m.transform.position.y - p.y) < 0.01f);
        if (mark != null)
            return mark.Sonar ? 's' : 'w';
        return c.Tile != null ? (char)('0' + c.Tile.id) : '.';
    }
}
