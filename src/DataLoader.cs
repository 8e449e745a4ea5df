public class DataLoader {
	/// <summary>
	/// True while the settings popup is open.
	/// </summary>
	public static bool isShowingPopupSetting = false;
}
