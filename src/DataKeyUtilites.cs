/// <summary>
/// Keys of the saved dictionaries, which JSON stores by string.
/// </summary>
public static class DataKeyUtilites
{
    public static string ToKey(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
