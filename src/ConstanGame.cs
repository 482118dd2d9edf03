/// <summary>
/// Holds shared tuning values: sun and zombie spawn timings, zombie speeds, travel, wait and
/// prepare times, and coin amounts for meteorite and lightning. Every velocity is negative, and all
/// fields are static readonly, so they are fixed once the class initialises.
/// </summary>
public class ConstanGame {
	public static readonly int TIME_SPAWN_SUN = 13;
	public static readonly float TIME_START_SPAWN_ZOMBIE = 25;
	//Velocity
	public static readonly float VELOCITY_ZOMBIE3_1 = -0.33f;
	public static readonly float VELOCITY_NOMAL = -0.13f;
	public static readonly float VELOCITY_ZOMBIE_DARE = -0.43f;
	public static readonly float VELOCTITY_ZOMBIE_BURROWED = -0.47f;
	public static readonly float VELOCTITY_ZOMBIE_DOCTOR = -0.17f;
	public static readonly float VELOCTITY_CHILD_HAMMER = -0.28f;
	public static readonly float TIME_TO_TRAVEL_PETARD = 2;
	public static readonly float TIME_TO_TRAVEL_OVERHEAD = 4;
	public static readonly float TIME_TO_TRAVEL_HAMMER_CHILD = 1.1f;
	public static readonly float TIME_WAIT_3HEAD_DIVIDE = 2;
	public static readonly float TIME_PREPARE_3HEAD_DIVIDE = 2;
    public static readonly int COIN_METEORITE = 30;
    public static readonly int COIN_LIGHTNING = 30;

}
