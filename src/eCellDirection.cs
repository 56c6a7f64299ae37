/// <summary>
/// Numbered in degrees, so CharacterScript2 can cast the cell angle to it.
/// </summary>
public enum eCellDirection
{
	eNorth = 0,
	eEast = 90,
	eSouth = 180,
	eWest = 270
}
