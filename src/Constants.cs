/// <summary>
/// Scene names, by the names the levels are loaded with.
/// </summary>
public class Constants {
	public enum GameLevel {
		Main
	}
}
