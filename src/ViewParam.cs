/// <summary>
/// Empty base so Setup can take data for any view type.
/// </summary>
public class ViewParam
{
}

public class ShopviewParam : ViewParam
{
    public TypeContainInShop typeContainInShop;
}
