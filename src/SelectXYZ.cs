/// <summary>
/// The axis LookAtCamera keeps, or None to face the camera straight on.
/// </summary>
public enum SelectXYZ
{
    x,
    y,
    z,
    None
}
