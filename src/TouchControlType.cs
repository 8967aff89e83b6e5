/// <summary>
/// Which events a TouchControls area raises: a tap on press, or hold down and hold up.
/// </summary>
public enum TouchControlType
{
    singleTap,
    pressAndHold
}
