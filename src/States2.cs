/// <summary>
/// Animation states that Weapon subclasses assign to State; the bazooka uses chill.
/// </summary>
public enum States2
{
    chill,
    ak_shoot,
    glock_shoot,
    shotgun_shoot,
    snipe_shoot,
    uzi_shoot
}
