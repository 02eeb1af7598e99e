using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lobby's banner strip: one GUI_Banner per banner in the option table.
/// </summary>
public class GUI_Grid_Banner : MonoBehaviour
{
	public GameObject BannerPrefab;		// GUI_Banner, its picture child with UITexture
	public int offsetX;					// gap between banners

	private List<GUI_Banner> bannerList = new List<GUI_Banner>();

	public void InitBannerItem()
	{
		int count = SingletonCShap<OptionData>.Instance.BannerCnt;
		for (int i = bannerList.Count; i < count; i++)
		{
			GameObject banner = NGUITools.AddChild(gameObject, BannerPrefab);
			banner.name = "Banner" + i;
			Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(banner.transform);
			banner.transform.localPosition = new Vector3(i * (bound.size.x + offsetX), 0);
			bannerList.Add(banner.GetComponent<GUI_Banner>());
		}

		for (int i = 0; i < count; i++)
		{
			bannerList[i].SetBannerItem(i);
		}
	}
}
