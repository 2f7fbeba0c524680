/// <summary>
/// The player got a battle item.
/// </summary>
public class QuestActionGetItemData : QuestActionData
{
    public int idItem;
}
