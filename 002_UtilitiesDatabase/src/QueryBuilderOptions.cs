/*
 * Bundles what a query builder needs: connection, data-class options, and column lookup.
 */
using System.Data;

namespace Utilities.Database
{
  public record QueryBuilderOptions(
    IDbConnection Connection,
    IDataClassOptions DataClassOptions,
    IGetAvailableColumns GetAvailableColumns);
}
