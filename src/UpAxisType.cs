/// <summary>
/// Three distinct values naming the X, Y and Z axes.
/// </summary>
public enum UpAxisType
{
    XAXIS,
    YAXIS,
    ZAXIS
}
