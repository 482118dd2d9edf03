/// <summary>
/// One member per zombie prefab; the value is its index in ManagerZombie.preZombie and in the level files.
/// </summary>
public enum TypeZombie
{
	Zombie1_1, Zombie1_2, Zombie1_3, Zombie2_1, Zombie2_2, Zombie3_1, Zombie3_2, Zombie4, ZombieWorker,
	ZombieDare, ZombieDoctor1, ZombieDoctor2, ZombieFly, ZombiePetard, BossHammer, Zombie3Head, HammerChild
}
