using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Utilities.Booking;
using Utilities.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von <see cref="AmountOfMoney"/>-Eigenschaften.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public sealed class DatabaseAmountOfMoneyAttribute
        : DatabaseParseFormatAttribute
    {
        /// <summary>
        /// Filled on the first call and reused afterwards while the prefix and postfix stay the
        /// same; other values rebuild the cached names.
        /// </summary>
        private IImmutableList<string>? m_columnNames = null;

        private string? m_cachedPrefix = null;

        private string? m_cachedPostfix = null;

        /// <summary>
        /// Name der Spalte, der der Betrag in der Datenbank steht.
        /// </summary>
        public string AmountColumnName { get; }

        /// <summary>
        /// Name der Spalte, mit der die Währung bestimmt wird.
        /// </summary>
        public string CurrencyColumnName { get; }

        /// <summary>
        /// Standardmäßig verwendete Währung.
        /// </summary>
        public Currency DefaultCurrency { get; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="amountColumnName">
        /// Name der Spalte, der der Betrag in der Datenbank steht.
        /// </param>
        /// <param name="currencyColumnName">
        /// Name der Spalte, mit der die Währung bestimmt wird.
        /// </param>
        /// <param name="defaultCurrency">
        /// Standardmäßige Währung. Wird die Spalte null, nicht vorhanden oder
        /// enthält keinen String, dann wird diese Währung verwendet.
        /// </param>
        public DatabaseAmountOfMoneyAttribute(string amountColumnName, string currencyColumnName, string defaultCurrency)
        {
            AmountColumnName = amountColumnName;
            CurrencyColumnName = currencyColumnName;
            // An unknown or empty currency code falls back to EUR.
            DefaultCurrency = Currency.FromCode(defaultCurrency, Currency.EUR);
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            // Both names are format templates where {0} is the prefix and {1} the postfix. Names
            // that format to blank are dropped, so with an empty currency template only the amount
            // column remains.
            if (m_columnNames == null || m_cachedPrefix != columnNamePrefix || m_cachedPostfix != columnNamePostfix)
            {
                m_columnNames = (new string[] { string.Format(CultureInfo.InvariantCulture, AmountColumnName, columnNamePrefix, columnNamePostfix), string.Format(CultureInfo.InvariantCulture, CurrencyColumnName, columnNamePrefix, columnNamePostfix) })
                    .Where(i => !string.IsNullOrWhiteSpace(i))
                    .ToImmutableArray();
                m_cachedPrefix = columnNamePrefix;
                m_cachedPostfix = columnNamePostfix;
            }

            return m_columnNames;
        }

        public override object Parse(IList<object> colValues)
        {
            // A null or DBNull amount reads as 0, so a missing amount comes back as a zero amount
            // of money rather than null.
            decimal amount = colValues[0] == null ? 0
                : DBNull.Value.Equals(colValues[0]) ? 0
                : Convert.ToDecimal(colValues[0], CultureInfo.InvariantCulture);

            var currency = DefaultCurrency;

            // The currency column is only present when its name did not format to blank; any value
            // that is not a string keeps the default currency.
            if (colValues.Count > 1)
            {
                if (colValues[1] is string currStr)
                    currency = Currency.FromCode(currStr, DefaultCurrency);
            }

            return AmountOfMoney.Create(amount, currency);
        }

        public override IList<DBParameterValue> Format(object? dataValue)
        {
            // A null or non-AmountOfMoney value is written as 0 in the default currency.
            var aom = (dataValue as AmountOfMoney) ?? AmountOfMoney.Create(0m, DefaultCurrency);

            // The number of parameters must match the columns from GetColumnNames: two with a
            // currency column, otherwise only the amount.
            if (!string.IsNullOrWhiteSpace(CurrencyColumnName))
            {
                return new DBParameterValue[] { aom.Amount, aom.Currency.Code };
            }
            else
                return new DBParameterValue[] { aom.Amount };
        }
    }
}
