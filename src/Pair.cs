/// <summary>
/// A pair of values, set once by the constructor.
/// </summary>
public class Pair<TLeft, TRight>
{
    public Pair(TLeft left, TRight right)
    {
        Left = left;
        Right = right;
    }

    public TLeft Left { get; private set; }
    public TRight Right { get; private set; }
}
