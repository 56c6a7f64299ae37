/// <summary>
/// One value for each creep prefab of CreepPhase, in the same order.
/// </summary>
public enum CreepTypes
{
	Green,
	Doctor,
	Boss,
	Super
}
