/*
 * Describes a fixed set of database systems. Each has a display name, an ODBC data source product
 * name and a pattern string for that product name. The constructor is private, so the static
 * properties are the only instances, and equality compares Name alone.
 */
using System;

namespace Utilities.Data
{
    public class DatabaseManagementSystem : IEquatable<DatabaseManagementSystem>
    {
        public string Name {
            get;
        }
        public string OdbcDataSourceProductName {
            get;
        }
        public string OdbcDataSourceProductNameRegex {
            get;
        }

        /// <summary>
        /// Private, so callers pick one of the static instances below rather than building new
        /// ones.
        /// </summary>
        private DatabaseManagementSystem(string name, string odbcDataSourceProductName, string odbcDataSourceProductNameRegex)
        {
            this.Name = name;
            this.OdbcDataSourceProductName = odbcDataSourceProductName;
            this.OdbcDataSourceProductNameRegex = odbcDataSourceProductNameRegex;
        }

        public bool Equals(DatabaseManagementSystem other)
        {
            // Only Name counts. Two instances with the same Name but different product strings
            // compare equal.
            return other != null && (this.Name == other.Name);
        }

        /// <summary>
        /// Each instance is created once when the type is initialised, and its property always
        /// returns that same object. So reference comparison also works between uses.
        /// </summary>
        public static DatabaseManagementSystem Prologue { get; } = new DatabaseManagementSystem("Prologue", "Prologue CRITERIA driver", "Prologue CRITERIA");
        public static DatabaseManagementSystem SqlServer { get; } = new DatabaseManagementSystem("Sql Server", "SQL Server", "SQL Server");
        public static DatabaseManagementSystem MySQL { get; } = new DatabaseManagementSystem("MySQL", "MySQL ODBC", "MySQL");
        public static DatabaseManagementSystem PostgreSQL { get; } = new DatabaseManagementSystem("PostgreSQL", "PostgreSQL", "PostgreSQL");
        public static DatabaseManagementSystem Access { get; } = new DatabaseManagementSystem("Access", "Microsoft Access Driver", "Microsoft Access Driver");
        public static DatabaseManagementSystem Oracle { get; } = new DatabaseManagementSystem("Oracle", "Oracle", "Oracle");
        public static DatabaseManagementSystem DB2 { get; } = new DatabaseManagementSystem("DB2", "<unbekannt>", "<unbekannt>");
        /// <summary>
        /// Here the Name differs from the property name, so any lookup by Name has to use "chdatx".
        /// </summary>
        public static DatabaseManagementSystem AbalSignature { get; } = new DatabaseManagementSystem("chdatx", string.Empty, string.Empty);
    }
}
