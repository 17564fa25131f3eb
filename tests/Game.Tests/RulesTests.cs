/*
 * Unit checks on Point, ToEnum, TilesData ids and JSONHelper round trips. None of them depends on
 * a running match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PointTests
{
    [Fact]
    public void ParseReadsBracketedPair()
    {
        Assert.Equal(new Point(3, 4), Point.Parse("(3,4)"));
    }

    [Theory]
    [InlineData("3,4")]
    [InlineData("(a,4)")]
    public void ParseRefusesOtherText(string text)
    {
        // Parse needs the brackets and two numbers; any other text throws FormatException.
        Assert.Throws<FormatException>(() => Point.Parse(text));
    }

    [Fact]
    public void PointsBetweenGoesRowByRow()
    {
        // Corners given in reverse order still walk from the lower corner to the higher one, with
        // X changing fastest.
        var points = Point.PointsBetween(new Point(1, 1), new Point(0, 0)).Select(p => p.ToString());
        Assert.Equal(new[] { "(0,0)", "(1,0)", "(0,1)", "(1,1)" }, points);
    }

    [Fact]
    public void EqualPointsAreOneKey()
    {
        Assert.Single(new[] { new Point(2, 5), new Point(2, 5) }.Distinct());
    }
}

public class EnumHelperTests
{
    [Fact]
    public void ToEnumThrowsOrFallsBackToFirst()
    {
        // For an unknown name, ToEnum throws ArgumentException unless told not to. In that case it
        // returns the enum's first member.
        Assert.Equal(Ship.Orientation.Vertical, "Vertical".ToEnum<Ship.Orientation>());
        Assert.Throws<ArgumentException>(() => "Diagonal".ToEnum<Ship.Orientation>());
        Assert.Equal(Ship.Orientation.Horizontal, "Diagonal".ToEnum<Ship.Orientation>(false));
    }
}

public class TilesDataTests
{
    [Fact]
    public void IdsFollowAddRemoveAndSort()
    {
        var data = new TilesData { tiles = new List<TilesData.Tile>() };
        // Three adds give ids 1, 2 and 3. Removing the second tile and adding again gives 4, so id
        // 2 is not reused.
        data.AddTile();
        data.AddTile();
        data.AddTile();
        data.RemoveTile(data.tiles[1]);
        data.AddTile();
        Assert.Equal(new[] { 1, 3, 4 }, data.tiles.Select(t => t.id));

        // An unknown id returns the first tile.
        Assert.Same(data.tiles[0], data.GetById(99));

        // Sort renumbers the ids from 0 in list order.
        data.Sort();
        Assert.Equal(new[] { 0, 1, 2 }, data.tiles.Select(t => t.id));
        Assert.Same(data.tiles[2], data.GetById(2));
    }
}

public class JSONHelperTests
{
    [Fact]
    public void SavedFieldConfigReadsBack()
    {
        var config = new FieldConfig { Grid = new short[2, 3], Tiles = new short[2, 3] };
        config.Grid[1, 2] = 1;
        config.Tiles[0, 1] = 7;
        var helper = new JSONHelper<FieldConfig>();
        string file = Path.Combine(Application.dataPath, "Resources", "Fields", "saved-by-test.txt");
        try
        {
            // Save writes a .txt file under Resources. The saved text must leave out the Width and
            // Heidht members, and both arrays must read back equal.
            helper.Save(config, "Fields/saved-by-test");
            string text = File.ReadAllText(file);
            Assert.DoesNotContain("Width", text);
            Assert.DoesNotContain("Heidht", text);

            FieldConfig back = helper.ParseFrom("Fields/saved-by-test");
            Assert.Equal(config.Grid, back.Grid);
            Assert.Equal(config.Tiles, back.Tiles);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
