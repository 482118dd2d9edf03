/// <summary>
/// How ShowPosition marks a slot: White (a free slot, Correct) in white, anything else in red.
/// </summary>
public enum TypeShow { White, Correct = White, Error }
