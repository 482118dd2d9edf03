/// <summary>
/// One member per helper, in the choose panel's order. Sunflower is 0, the default sun.
/// </summary>
public enum TypeHelp
{
	Sunflower, OneShooter, Stone, FireShooter, PotatoMine, TwinSunflower, TwoShooter,
	Lightning, ThreeShooter, KernelPult, Gun, Boom, ShootSky, BoomAround
}
