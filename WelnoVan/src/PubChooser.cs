/// <summary>
/// Ad entries are chosen per kind of device: a screen of 6 inches or more is a tablet.
/// </summary>
public class PubChooser
{
	public enum DeviceType
	{
		PHONE,
		TABLET
	}

	public static DeviceType getDeviceType()
	{
		return Common.isTablet() ? DeviceType.TABLET : DeviceType.PHONE;
	}
}
