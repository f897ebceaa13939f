/// <summary>
/// Result of a magic play attempt: 0 is normal, and 1–5 name specific problems.
/// </summary>
public enum Magic_play_type
{
    normal          = 0,
    error_Targert   = 1,
    noEnough_Magic  = 2,
    magic_Weak      = 3,
    no_Effect       = 4,
    outside_targert = 5,
}
