// Stands in for LumenWorks.Framework.IO.Csv.CsvReader of the package LumenWorksCsvReader (not
// served): reads delimited text record by record, fields optionally in double quotes (a doubled
// quote inside stands for one quote, quoted fields may span lines), unquoted fields trimmed, empty
// lines skipped; with hasHeaders the first record gives the field headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
   public class CsvReader : IDisposable
   {
      private const char Quote = '"';

      private readonly TextReader mReader;
      private readonly bool mHasHeaders;
      private readonly char mDelimiter;
      private string[] mHeaders;
      private string[] mFields;
      private bool mInitialized;

      public CsvReader(TextReader reader, bool hasHeaders) : this(reader, hasHeaders, ',')
      {
      }

      public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
      {
         mReader = reader ?? throw new ArgumentNullException(nameof(reader));
         mHasHeaders = hasHeaders;
         mDelimiter = delimiter;
      }

      /// <summary>Number of fields per record, taken from the first record (the header row with hasHeaders).</summary>
      public int FieldCount
      {
         get
         {
            EnsureInitialized();
            return mHeaders?.Length ?? mFields?.Length ?? 0;
         }
      }

      /// <summary>The headers of the first row, or an empty array without hasHeaders.</summary>
      public string[] GetFieldHeaders()
      {
         EnsureInitialized();
         return mHeaders != null ? (string[])mHeaders.Clone() : new string[0];
      }

      /// <summary>Moves to the next record; false at the end of the data.</summary>
      public bool ReadNextRecord()
      {
         EnsureInitialized();
         if (mPendingFirstRecord)
         {
            mPendingFirstRecord = false;
            return mFields != null;
         }
         mFields = ReadRecord();
         return mFields != null;
      }

      private bool mPendingFirstRecord;

      /// <summary>The field of the current record; a field the record lacks reads as empty.</summary>
      public string this[int field]
      {
         get
         {
            if (mFields == null)
               throw new InvalidOperationException("No current record: call ReadNextRecord first.");
            if (field < 0 || field >= Math.Max(FieldCount, mFields.Length))
               throw new ArgumentOutOfRangeException(nameof(field), field, "Field index must be between 0 and FieldCount - 1.");
            return field < mFields.Length ? mFields[field] : string.Empty;
         }
      }

      public string this[string field]
      {
         get
         {
            int index = mHeaders == null ? -1 : Array.IndexOf(mHeaders, field);
            if (index < 0)
               throw new ArgumentException("'" + field + "' field header not found.", nameof(field));
            return this[index];
         }
      }

      private void EnsureInitialized()
      {
         if (mInitialized)
            return;
         mInitialized = true;
         if (mHasHeaders)
         {
            mHeaders = ReadRecord() ?? new string[0];
            mFields = null;
         }
         else
         {
            // The first record is read to know the field count; ReadNextRecord hands it out first.
            mFields = ReadRecord();
            mPendingFirstRecord = true;
         }
      }

      private string[] ReadRecord()
      {
         string line;
         do
         {
            line = mReader.ReadLine();
            if (line == null)
               return null;
         }
         while (line.Trim().Length == 0);

         var fields = new List<string>();
         var field = new StringBuilder();
         int i = 0;
         while (true)
         {
            // skip leading blanks of the field
            while (i < line.Length && line[i] != mDelimiter && char.IsWhiteSpace(line[i]))
               i++;
            if (i < line.Length && line[i] == Quote)
            {
               i++;
               while (true)
               {
                  if (i >= line.Length)
                  {
                     // a quoted field goes on in the next line
                     string next = mReader.ReadLine();
                     if (next == null)
                        break;
                     field.Append('\n');
                     line = next;
                     i = 0;
                     continue;
                  }
                  if (line[i] == Quote)
                  {
                     if (i + 1 < line.Length && line[i + 1] == Quote)
                     {
                        field.Append(Quote);
                        i += 2;
                        continue;
                     }
                     i++;
                     break;
                  }
                  field.Append(line[i++]);
               }
               // ignore anything between the closing quote and the delimiter
               while (i < line.Length && line[i] != mDelimiter)
                  i++;
               fields.Add(field.ToString());
            }
            else
            {
               int start = i;
               while (i < line.Length && line[i] != mDelimiter)
                  i++;
               fields.Add(line.Substring(start, i - start).Trim());
            }
            field.Clear();
            if (i >= line.Length)
               break;
            i++; // the delimiter
         }
         return fields.ToArray();
      }

      public void Dispose()
      {
         mReader.Dispose();
      }
   }
}
