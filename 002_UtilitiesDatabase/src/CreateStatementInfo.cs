namespace Utilities.Database
{
    /// <summary>
    /// One CREATE statement returned by IHasGetCreateStatements / IHasGetCreateTableStatements.
    /// </summary>
    public class CreateStatementInfo
    {
    }
}
