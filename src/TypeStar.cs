/// <summary>
/// Two named values; Computer is 0, so it is the default of an unset field.
/// </summary>
public enum TypeStar { Computer, Sunflower }
