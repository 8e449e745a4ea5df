/// <summary>
/// The score of the game being played, and the stars it has reached on a training map.
/// </summary>
public class PlayerInfo {
	private int score = 0;
	public int star = 0;

	public int GetScore() {
		return score;
	}

	public void UpdateScore(int points) {
		score += points;
	}
}
