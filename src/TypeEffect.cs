/// <summary>
/// The effects that PoolEffectManager hands out.
/// </summary>
public enum TypeEffect
{
	Poison, FireBurnHelper, FireSpawn3Head, ExplosionHelperDare, BulletPetard, ExploBulletPetard,
	RocketTrail, RocketFragment, RocketExplosion
}
