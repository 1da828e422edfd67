/*
 * Turns one set of SQL Server connection settings into a connection string, either by joining the
 * values as text or through the SqlConnectionStringBuilder.
 */
namespace Utilities.Database;

using System.Data.SqlClient;

public record SqlServerConnectionOptions(
  string Server,
  string Database,
  string User,
  string Password,
  bool TrustedConnection)
{
  /// <summary>
  /// Each value is inserted as it stands, and TrustedConnection becomes the text True or False.
  /// </summary>
  public string GetConnectionString() =>
    $"Server={Server};" +
    $"Database={this.Database};" +
    $"User ID={User};" +
    $"Password={Password};" +
    $"Trusted_Connection={(TrustedConnection ? "True" : "False")};";

  /// <summary>
  /// The builder produces its own keyword names and quotes any values that need it.
  /// </summary>
  public string GetConnectionStringUsingBuilder() =>
    new SqlConnectionStringBuilder
    {
      DataSource = Server,
      InitialCatalog = Database,
      UserID = User,
      Password = Password,
      IntegratedSecurity = TrustedConnection
    }.ConnectionString;
}
