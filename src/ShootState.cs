/// <summary>
/// Weapon upgrade levels, numbered as Player.StatusUpdate counts them (0 to 10).
/// </summary>
public enum ShootState
{
    Nomal,
    Update1,
    Update2,
    Update3,
    Update4,
    Update5,
    Update6,
    Update7,
    Update8,
    Update9,
    Update10
}
