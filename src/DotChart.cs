/*
 * A chart dot with a score label. Clicking it asks the owning ChartPopup to hide every score, then
 * turns this dot red and shows its own score. HideScoreAndUpdateNormal returns it to the purple
 * state with the label hidden. chartPopup is assigned from code and must be set before the first
 * click.
 */
using UnityEngine;

public class DotChart : MonoBehaviour
{
	public static string DOT_RED = "dot_red";
	public static string DOT_PURPLE = "dot_tim";
	public UIButton btn;
	public UILabel textScore;
	[HideInInspector]
	public ChartPopup chartPopup;

	// Use this for initialization
	void Start ()
	{
		// Dots without a button are not clickable.
		if (btn != null) {
			UIEventListener.Get (btn.gameObject).onClick -= HandleShowScore;
			UIEventListener.Get (btn.gameObject).onClick += HandleShowScore;
		}

	}

	public void HideScoreAndUpdateNormal ()
	{
		UpdateGuiNormalScore ();
		HideScore ();
	}

	public void UpdateGuiBestScore ()
	{
		UISprite sprite = this.gameObject.GetComponent<UISprite> ();
		sprite.spriteName = DOT_RED;
		sprite.MakePixelPerfect ();
		ShowScore ();

	}

	private void UpdateGuiNormalScore ()
	{
		UISprite sprite = this.gameObject.GetComponent<UISprite> ();
		sprite.spriteName = DOT_PURPLE;
		sprite.MakePixelPerfect ();

	}

	public void UpdateTextScore (int score)
	{
		textScore.text = score.ToString ();
	}

	private void HandleShowScore (GameObject go)
	{
		// Hiding all scores first leaves this dot's label as the only one visible.
		chartPopup.HideAllScore ();
		UpdateGuiBestScore ();
	}

	public void ShowScore ()
	{
		textScore.enabled = true;
	}

	public void HideScore ()
	{
		textScore.enabled = false;
	}

}
