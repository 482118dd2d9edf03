/// <summary>
/// Three named values; Init is 0, so it is the default of an unset field.
/// </summary>
public enum ModeZombie { Init, Show, Play }
