/// <summary>
/// One shown item: a shape index into ImageGUI.imageTypes and a colour index into
/// ImageGUI.imageColors.
/// </summary>
public class ImageGame {
	public int image;
	public int colorIndex;
}
