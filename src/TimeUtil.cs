/// <summary>
/// Time text for the UI.
/// </summary>
public static class TimeUtil
{
	/// <summary>
	/// The time left from now until target (server seconds), e.g. "1시간 5분", "4분 30초" or "12초".
	/// </summary>
	public static string GetStringDiffTime(uint now, uint target)
	{
		uint diff = (target > now) ? target - now : 0;
		if (diff >= 3600)
			return string.Format("{0}시간 {1}분", diff / 3600, diff % 3600 / 60);
		if (diff >= 60)
			return string.Format("{0}분 {1}초", diff / 60, diff % 60);
		return string.Format("{0}초", diff);
	}
}
