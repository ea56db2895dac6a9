namespace MidaLin
{
    /// <summary>
    /// How Menu lays out the children of a node: in a column or in a row.
    /// </summary>
    public enum Orientation { Vertical, Horizontal }
}
