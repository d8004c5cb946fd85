/// <summary>
/// Why gold or money was spent; logged as its number.
/// </summary>
public enum PayReason
{
	Buy,
	Upgrade_Role,
	Upgrade_Weapon
}
