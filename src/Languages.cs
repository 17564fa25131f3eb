/// <summary>
/// The two languages Localisation picks between and keys its texts by.
/// </summary>
public enum Languages
{
    English,
    Russian
}
