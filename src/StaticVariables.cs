/// <summary>
/// Flags shared between scripts. The player follows the path only while takeMotorInput is true.
/// </summary>
public class StaticVariables
{
	public static bool bExitOnEscape = true;
	public static bool takeMotorInput = true;
	public static bool speedAfterSppedMoves;
	public static bool bShowPauseMenu;
	public static CharacterHealth characterHealthReference;
}
