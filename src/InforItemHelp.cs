/// <summary>
/// Holds the description texts shown when a plant is picked, plus shared tuning numbers. usesHelp
/// is indexed by the same order numbers PnChooseFruit.Chose passes, from 0 for Sunflower to 13 for
/// BoomAround, so its 14 entries must stay in that order.
/// </summary>
public class InforItemHelp {
	public static string[] usesHelp = new string[] {
		"Gives you additional sun",
		"Shoots peas at the enemy",
		"Blocks off sombies and protects your other plants",
		"Breathes fire in an area in front of it",
		"Explodes on contact, but takes time to arm itselt",
		"Gives twice as much sun as a sunflower",
		"Shoots Two peas at the enemy",
		"Attack zombies by lightning",
		"Shoots three peas at the enemy",
		"Flings corn kernels and butter at zombies",
		"Tap on the cannon to fire an explosive coconut",
		"Blows up all zombies in a medium area",
		"Flings bullet at zombies",
		"Blows up all zombies in a medium area",		
	};
    public static readonly float TIME_EAT = 10;
    /// <summary>
    /// Unlike its neighbours, this field is not readonly, so any code can change it at run time.
    /// </summary>
    public static float TIME_CONTINUE_LAUCH = 3f;

    //Number add capable to destroy
    public static readonly int MLZ_LIGHTNING = 3;
    public static readonly int MLZ_BOOM_AROUND = 40;
    public static readonly int MLZ_BOOM_ROW = 40;
    public static readonly int MLZ_FIRE_SHOOTER = 1;
    public static readonly int MLZ_GUN_SHOOTER = 4;
    public static readonly int MLZ_HELP_SHOOTER = 1;
    public static readonly int MLZ_KERNEL_PULT = 1;
    public static readonly int MLZ_SHOOT_SKY = 1;
    public static readonly int MLZ_POTATO = 40;

    public static readonly int MLZ_DEAD_IMMEDIATELY = 100;
    public static readonly int MLZ_ZOMBIE_DARE = 100;
    public static readonly float TIME_EAT_NOMAR = 10f;
    public static readonly float TIME_EAT_STONE = 80f;
}
