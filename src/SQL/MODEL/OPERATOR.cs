namespace SidusisCoverage.SQL.MODEL
{
    /// <summary>
    /// The main window's operator: the same representative as Model.SQL.OPERATOR, stored in the
    /// main window's database.
    /// </summary>
    public class OPERATOR : Model.SQL.OPERATOR
    {
    }
}
