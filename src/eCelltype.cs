/// <summary>
/// Corridor cell kinds; CharacterScript2.prefabs is indexed by this value, and eSpeedBoost and the
/// values after it are the special cells.
/// </summary>
public enum eCelltype
{
	eLeftUpDD,
	eLeft1Forward,
	eLeftDownDD,
	eMiddleUpDD,
	eMiddle1Forward,
	eMiddleDownDD,
	eRightUpDD,
	eRight1Forward,
	eRightDownDD,
	eLeftUpDR,
	eLeftDownDR,
	eMiddleUpDR,
	eMiddleDownDR,
	eRightUpDR,
	eRightDownDR,
	eLeft2Up,
	eLeft2Forward,
	eLeft2Down,
	eRight2Up,
	eRight2Forward,
	eRight2Down,
	eUp3,
	eForward3,
	eDown3,
	eSpeedBoost,
	eSpecial_Morgue,
	eSpecial_ParkingLot1,
	eSpecial_ParkingLot2,
	eSpecial_ParkingLot3
}
