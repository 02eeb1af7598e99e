/// <summary>
/// The armor store list: one ShopID row per costume on sale, filled as the weapon list is.
/// </summary>
public class GUI_ListBox_ArmorGrid : GUI_ListBox_WeaponGrid
{
	public void InitStoreArmorGrid()
	{
		InitStoreGrid(ShopData.SHOPTYPE.Costume, GamePlay.Instance().SelectArmorShopID);
	}
}
