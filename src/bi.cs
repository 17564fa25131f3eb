/// <summary>
/// A pair of values, set once by the constructor.
/// </summary>
public class bi<TLeft, TRight>
{
    public bi(TLeft left, TRight right)
    {
        Left = left;
        Right = right;
    }

    public TLeft Left { get; private set; }
    public TRight Right { get; private set; }
}
