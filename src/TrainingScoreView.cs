/*
 * Shows training progress as a fill bar, three star sprites and an answered/total label.
 * UpdateScore reads the player's score, lights stars for each threshold passed, writes the lit
 * count back to the player info and sets the bar fill. ResetView clears all of this and hides the
 * view, so Show is needed to display it again.
 */
using UnityEngine;

public class TrainingScoreView : MonoBehaviour
{
	public UISprite uiProcessBar;

	public UISprite star1;

	public UISprite star2;

	public UISprite star3;

	public UILabel questAnswer;

	private int activeStars;

	public void ResetView()
	{
		this.uiProcessBar.fillAmount = 0f;
		this.activeStars = 0;
		this.DeActiveAllStar();
		this.UpdateQuestAnswer(0, 0);
		this.Hide();
	}

	public void DeActiveAllStar()
	{
		this.DeActiceStar(this.star1);
		this.DeActiceStar(this.star2);
		this.DeActiceStar(this.star3);
	}

	public void ActiveStar(UISprite star)
	{
		star.spriteName = Texturekeys.STAR_ACTIVE;
	}

	public void DeActiceStar(UISprite star)
	{
		star.spriteName = Texturekeys.STAR_DEACTIVE;
	}

	public void UpdateQuestAnswer(int answer, int totalAnswer)
	{
		// For example, 3 and 10 give "3/10".
		this.questAnswer.text = answer.ToString() + "/" + totalAnswer;
	}

	public void UpdateProcessBarScore(float ratio)
	{
		this.uiProcessBar.fillAmount = ratio;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScore(Map map)
	{
		int score = Model.playerInfo.GetScore();
		float ratio = 0f;
		if (score < map.Star1)
		{
			// Below Star1 the bar spans 0 to 0.2, e.g. Star1 = 100 and score 50 give 0.1.
			ratio = score * 0.2f / map.Star1;
		}
		else if (score < map.Star2)
		{
			// Every star up to the threshold passed lights, even when one update passes two.
			// activeStars counts the lit stars, and only ResetView lowers it.
			if (this.activeStars == 0)
			{
				this.ActiveStar(this.star1);
				this.activeStars = 1;
			}
			// This is scaled by Star2 alone, so Star1 = 100, Star2 = 200 and score 100 give 0.25.
			ratio = score * 0.5f / map.Star2;
		}
		else if (score < map.Star3)
		{
			if (this.activeStars < 2)
			{
				this.ActiveStar(this.star1);
				this.ActiveStar(this.star2);
				this.activeStars = 2;
			}
			ratio = score * 0.8f / map.Star3;
		}
		else
		{
			if (this.activeStars < 3)
			{
				this.ActiveStar(this.star1);
				this.ActiveStar(this.star2);
				this.ActiveStar(this.star3);
				this.activeStars = 3;
			}
			// A score equal to Star3 gives 0.8 + 0.05 = 0.85.
			ratio = 0.8f + score * 0.1f / (map.Star3 + map.Star3);
		}
		Model.playerInfo.star = this.activeStars;
		this.UpdateProcessBarScore(ratio);
	}
}
