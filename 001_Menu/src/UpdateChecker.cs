/// <summary>
/// Holds the game's latest version as the portal gives it; null or empty while unknown.
/// </summary>
public class UpdateChecker : Singleton<UpdateChecker>
{
	public string lastVersionOnPortail;
}
