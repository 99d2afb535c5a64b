/// <summary>
/// Enumerates two states, bd and Run, numbered 0 and 1.
/// </summary>
public enum States
{
    bd,
    Run,
}
