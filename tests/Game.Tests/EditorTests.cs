/*
 * Exercises the map editor end to end: load a field by name, paint tiles with clicks, save the
 * field as a text resource and load it again. The test checks both the saved FieldConfig and the
 * live field. The saved file is deleted in finally, so a failed run leaves no resource behind.
 */
using System.IO;
using System.Linq;
using Xunit;

public class EditorTests
{
    [Fact]
    public void LoadPaintSaveAndLoadAgain()
    {
        string file = Path.Combine(UnityEngine.Application.dataPath, "Resources", "Fields", "painted-by-test.txt");
        TestGame.Start("MapEditor");
        Assert.Equal(new[] { "0", "1", "2", "3" }, TestGame.FindAll<UnityEngine.UI.Text>("Id").Select(t => t.text));
        try
        {
            // Loading twice still leaves a single field. The tile press selects the tile that the
            // painted cells must later report as id 3.
            TestGame.Run("type FieldName 2", "press Load", "press Load", "press Tile(Clone) 3");
            Field field = TestMatch.Fields().Single();
            var painted = new[] { new Point(0, 0), new Point(7, 2), new Point(3, 9) };
            foreach (Point p in painted)
                TestMatch.Click(field, p);

            TestGame.Run("type FieldName painted-by-test", "press Save", "type FieldName nosuch", "press Load");
            // Loading a name with no file records one NullReferenceException and leaves no field
            // at all.
            Assert.IsType<System.NullReferenceException>(UnityEngine.Engine.Errors.Single());
            Assert.Empty(TestMatch.Fields());

            TestGame.Run("type FieldName painted-by-test", "press Load");
            field = TestMatch.Fields().Single();
            FieldConfig saved = new JSONHelper<FieldConfig>().ParseFrom("Fields/painted-by-test");
            // Tiles are indexed [Y, X]. Each of the 100 cells is checked row by row: 3 where
            // painted, 0 everywhere else.
            foreach (Point p in Point.PointsBetween(new Point(0, 0), new Point(9, 9)))
            {
                int expected = painted.Contains(p) ? 3 : 0;
                Assert.Equal(expected, saved.Tiles[p.Y, p.X]);
                Assert.Equal(expected, field.PointToCell(p).Tile.id);
            }
            Assert.Equal(1, saved.Grid[4, 4]);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
