/// <summary>
/// Map layout stored as two row-major short arrays; Width counts columns and Heidht counts rows of
/// Grid.
/// </summary>
public struct FieldConfig
{
    public short[,] Grid;
    public short[,] Tiles;

    public int Width
    {
        get
        {
            return Grid.GetLength(1);
        }
    }

    public int Heidht
    {
        get
        {
            return Grid.GetLength(0);
        }
    }
}
