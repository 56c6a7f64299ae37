/// <summary>
/// Animation states that CreepStates and ZombieAnimation play clips for.
/// </summary>
public enum CreepAnimStates
{
	Walk,
	Run,
	Activity,
	Attack,
	Attack2,
	CollisionDeath,
	Crawling,
	Dodge,
	GunfireDeath,
	GunfireDeath2,
	Reception,
	SingleHit,
	Explosion,
	Dance1,
	Doodle,
	DanceNightClub
}
