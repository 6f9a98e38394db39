/// <summary>
/// Fade curve choice: Square is 0, Linear is 1.
/// </summary>
public enum SlashFadeMode
{
	Square = 0,
	Linear = 1
}
