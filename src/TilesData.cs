/*
 * Editable tile palette. New tiles get the highest id plus one, Sort renumbers ids to list
 * positions, and GetById looks tiles up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TilesData : MonoBehaviour
{
    [Serializable]
    public class Tile
    {
        public Sprite sprite;
        public int id;

        public Tile(int id)
        {
            this.id = id;
        }
    }

    public List<Tile> tiles;

    public void AddTile()
    {
        tiles.Add(new Tile(CreateID()));
    }

    public void RemoveTile(Tile tile)
    {
        tiles.Remove(tile);
    }

    private int CreateID()
    {
        // With ids 0, 2 and 5 the new id is 6; an empty list yields 1.
        int id = 0;
        foreach (Tile t in tiles)
        {
            if (t.id > id)
                id = t.id;
        }
        return id + 1;
    }

    public void Sort()
    {
        for (int i = 0; i < tiles.Count; i++)
        {
            tiles[i].id = i;
        }
    }

    public Tile GetById(int id)
    {
        // Falls back to the first tile when no id matches, and the last match wins; an empty list
        // throws here.
        Tile tile = tiles[0];

        foreach(Tile t in tiles)
        {
            if (t.id == id)
                tile = t;
        }

        return tile;
    }
}
