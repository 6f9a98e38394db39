/// <summary>
/// Ad positions are single-bit values, so a horizontal and a vertical choice can be ORed together;
/// the other enums are plain numbered options.
/// </summary>
public enum AdPos
{
	LEFT = 1,
	TOP = 2,
	RIGHT = 4,
	BOTTOM = 8,
	CENTER_VERTICAL = 16,
	CENTER_HORIZONTAL = 32,
	CENTER = 64
}

[System.Serializable]
public enum AdProvider
{
	NONE = 0,
	DEBUG = 1,
	ADMOBMEDIATION = 2,
	MOPUB = 3
}

public enum AdType
{
	BANNER = 1,
	SQUARE = 2,
	LEADERBOARD = 3,
	LARGEBANNER = 4,
	SMARTBANNER = 5
}

public enum InAppType
{
	InAppNoPayment = 0,
	InAppNoWantToBuy = 1,
	InAppWantToBuy = 2,
	InAppFailed = 3,
	InAppRestored = 4,
	InAppRestoredFailed = 5,
	InAppBuyed = 6
}
