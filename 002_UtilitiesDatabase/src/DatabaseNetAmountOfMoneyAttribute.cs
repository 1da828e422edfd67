/*
 * Maps a NetAmountOfMoney property onto an amount column and an optional currency column. Column
 * names are format strings filled with the caller's prefix and postfix. Blank results are dropped,
 * so a blank currency name leaves only the amount column. Parse reads the values in that column
 * order. Format writes one or two values in the same order, depending on whether
 * CurrencyColumnName is blank.
 */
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
  /// Attribute to store a <see cref="NetAmountOfMoney"/> ovject in database columns
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class DatabaseNetAmountOfMoneyAttribute : DatabaseParseFormatAttribute
  {
    public DatabaseNetAmountOfMoneyAttribute(string amountColumnName, string currencyColumnName, string defaultCurrency)
    {
      this.AmountColumnName = amountColumnName;
      this.CurrencyColumnName = currencyColumnName;
      // An unrecognised default code falls back to EUR, so DefaultCurrency always holds a
      // currency.
      this.DefaultCurrency = Currency.FromCode(defaultCurrency, Currency.EUR);
    }

    public string AmountColumnName { get; }
    public string CurrencyColumnName { get; }

    public Currency DefaultCurrency { get; }

    private IImmutableList<string>? m_columnNames;
    private string? m_cachedPrefix;
    private string? m_cachedPostfix;
    public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
      // Names are cached and rebuilt when the prefix or postfix differs from the cached ones.
      if (m_columnNames is null || m_cachedPrefix != columnNamePrefix || m_cachedPostfix != columnNamePostfix)
      {
        m_cachedPrefix = columnNamePrefix;
        m_cachedPostfix = columnNamePostfix;
        // Placeholder {0} takes the prefix and {1} the postfix. For example, "{0}Net{1}" with
        // prefix "" and postfix "_2" gives "Net_2". Whitespace-only results are filtered out,
        // leaving one or two names.
        m_columnNames = new string[]{
          string.Format(CultureInfo.InvariantCulture, AmountColumnName, columnNamePrefix, columnNamePostfix),
          string.Format(CultureInfo.InvariantCulture, CurrencyColumnName, columnNamePrefix, columnNamePostfix)
        }.Where(i => !string.IsNullOrWhiteSpace(i)).ToImmutableArray();
      }
      return m_columnNames;
    }

    public override object Parse(IList<object?> colValues)
    {
      // Null and DBNull both read as zero. Other values are converted with invariant culture, so a
      // string value such as "2.50" parses with a dot as the decimal separator.
      decimal amount = colValues[0] switch
      {
        null => 0M,
        DBNull => 0M,
        _ => Convert.ToDecimal(colValues[0], CultureInfo.InvariantCulture)
      };

      var currency = this.DefaultCurrency;
      // A missing, non-string or unknown currency value keeps the default.
      if (colValues.Count > 1 && colValues[1] is string currencyCode)
      {
        currency = Currency.FromCode(currencyCode, this.DefaultCurrency);
      }

      return NetAmountOfMoney.Create(amount, currency);
    }

    public override IList<DBParameterValue> Format(object? dataValue)
    {
      // A null or wrong-typed value is written as zero in the default currency, not as a database
      // NULL.
      var data = dataValue as NetAmountOfMoney ?? NetAmountOfMoney.Create(0, this.DefaultCurrency);

      if (!string.IsNullOrWhiteSpace(this.CurrencyColumnName))
      {
        // Amount comes before currency code, matching the column order built by GetColumnNames.
        return new DBParameterValue[] {
          data.Amount,
          data.Currency.Code
        };
      }
      else
      {
        return new DBParameterValue[] {
          data.Amount
        };
      }
    }
  }
}
