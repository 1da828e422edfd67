using System.Data;

namespace Utilities.Database
{
    /// <summary>
    /// The DataSourceInformation schema table of one connection, kept in DBUtils.DataSourceInformation
    /// so that later lookups need no GetSchema call.
    /// </summary>
    public class DataSourceInformationCache
    {
        public DataSourceInformationCache(DataTable dataSourceInformation)
        {
            DataSourceInformation = dataSourceInformation;
        }

        public DataTable DataSourceInformation { get; }
    }
}
