/// <summary>
/// The kind of sound SoundManager.PlaySound takes; its only value is Sound.
/// </summary>
public enum TypeSoundX {
	Sound
}
