/// <summary>
/// Puzzle levels 0 to 3.
/// </summary>
public enum DifficultLevel {
	Beginer,
	Easy,
	Medium,
	Hard
}
