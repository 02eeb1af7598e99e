/// <summary>
/// Items bought on the dead panel. The values are shop IDs.
/// </summary>
public class GiftBoxItemData
{
    public enum eBOXITEM_TYPE : uint
    {
        RANDOM = 40003,     // change character
        RENTAL = 40004,     // rent a character for this stage
    }
}
