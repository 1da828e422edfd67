/*
 * Copies one month of per-object rows in the tables vor, vor_4, miet and miet2 into another month,
 * one object code at a time, and also provides DataTable helpers for reading runs of columns and
 * single cells. A caller sets the table prefixes and Objekte, calls SetSource (and optionally
 * SetDest), then Execute, which runs NaechstenMonatAnlegen for each code inside its own
 * transaction. Each run counts the rows already in the destination month and asks
 * OverwriteConfirmation before deleting them. It then copies the source rows through the inherited
 * CopyUsingTempTable and adjusts amounts and status fields in the copies before committing. One
 * ProgressInfoArgs instance carries progress messages, counters and the Skip/Cancel flags through
 * all of these calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Utilities.Strings;

namespace Utilities.Database.SqlServer
{
    /// <summary>
    /// Source and destination year and month stay at zero until SetSource runs, so it (and SetDest,
    /// if used, after it) must be called before Execute; years are stored in the tables as an
    /// offset from 1980.
    /// </summary>
    public class Monatsuebertrag : CopyTableRows<Monatsuebertrag>
    {
        /// <summary>
        /// Each prefix is put straight in front of a table base name ("vor", "vor_4", "miet",
        /// "miet2") and becomes part of the SQL text.
        /// </summary>
        public string TableNamePrefixVO { get; set; }
        public string TableNamePrefixV4 { get; set; }
        public string TableNamePrefixMI { get; set; }
        public string TableNamePrefixM2 { get; set; }
        /// <summary>
        /// Object codes handled by Execute in list order; the constructor sets it to empty, in
        /// which case Execute does nothing and returns true.
        /// </summary>
        public System.Collections.Immutable.ImmutableList<string> Objekte { get; set; }

        /// <summary>
        /// Full calendar years, for example 2024; every query turns them into the stored offset by
        /// subtracting 1980, so 2024 becomes 44.
        /// </summary>
        public int SourceYear { get; protected set; }
        public int SourceMonth { get; protected set; }
        public int DestYear { get; protected set; }
        public int DestMonth { get; protected set; }

        /// <summary>
        /// Derives the destination as the neighbouring month and wraps the year; for example (2023,
        /// 12, forward) gives 2024/1 and (2024, 1, backward) gives 2023/12. The month is not
        /// range-checked.
        /// </summary>
        public void SetSource(int year, int month, bool forward)
        {
            SourceYear = year;
            SourceMonth = month;
            // set apropriate months note: Dec = 12
            DestYear = year;
            if (forward)
            {
                DestMonth = month + 1;
                if (DestMonth > 12)
                {
                    DestMonth = 1;
                    DestYear += 1;
                }
            }
            else
            {
                DestMonth = month - 1;
                if (DestMonth < 1)
                {
                    DestMonth = 12;
                    DestYear -= 1;
                }
            }
        }

        /// <summary>
        /// Takes the values as given with no range check; a later SetSource call overwrites them.
        /// </summary>
        public void SetDest(int year, int month)
        {
            DestYear = year;
            DestMonth = month;
        }


        /// <summary>
        /// Raised only when the destination month already holds rows; a handler sets Skip to keep
        /// this object's data, or Cancel to also stop Execute, and leaving both false lets the
        /// delete go ahead.
        /// </summary>
        public event EventHandler<ProgressInfoArgs<Monatsuebertrag>> OverwriteConfirmation;

        protected bool OnOverwriteConfirmation(ProgressInfoArgs<Monatsuebertrag> args)
        {
            OverwriteConfirmation?.Invoke(this, args);

            // With no subscriber the flags keep their current values, so with Skip just reset and
            // Cancel not set the result is false and the existing rows are deleted without asking.
            return args.Skip || args.Cancel;
        }


        /// <summary>
        /// vor_4 uses the same prefix as vor, so TableNamePrefixV4 is copied from the vor prefix.
        /// </summary>
        public Monatsuebertrag(string tablePrefixVO, string tablePrefixMI, string tablePrefixM2)
        {
            TableNamePrefixVO = tablePrefixVO;
            TableNamePrefixV4 = tablePrefixVO; // TablePrefix for vor_4 ist immer gleich
            TableNamePrefixMI = tablePrefixMI;
            TableNamePrefixM2 = tablePrefixM2;
            Objekte = System.Collections.Immutable.ImmutableList<string>.Empty;
        }

        /// <summary>
        /// Hier wird default von txt31a.pas übernommen
        /// </summary>
        public bool Execute(IDbConnection con)
        {
            // The one args instance is shared by every object, so Successes, Failures and Skipped
            // add up over the whole run and Position counts 1 to TotalCount.
            var args = new ProgressInfoArgs<Monatsuebertrag> { TotalCount = Objekte.Count };
            foreach (string realEstateId in Objekte)
            {
                args.Position += 1;
                args.CurrentItem = this;
                NaechstenMonatAnlegen(con, realEstateId, args);
                // Cancel set while this object was handled (for example by the overwrite handler)
                // ends the loop; objects committed before it stay committed, and the rest are not
                // handled.
                if (args.Cancel)
                {
                    args.Message = "Übertrag abgebrochen";
                    args.ObjektEnde = true;
                    args.LastException = new OperationCanceledException(args.Message);
                    OnProgressInfo(args);
                    return false; // no sense going on with cm.ErrorCount > 0 sonst wird vielleicht noch irgendwo committ
                }
            }
            return true;
        }

        // Grundlage float-pausch-txt31a.pas  procedure Uebertrag;
        /// <param name="con">Das Connection Objekt zu auf die Datenbank</param>
        /// <param name="realEstateId">Kurzzeichen des Objektes</param>
        /// <param name="args">Zur Protokollierung</param>
        public void NaechstenMonatAnlegen(IDbConnection con, string realEstateId, ProgressInfoArgs<Monatsuebertrag> args)
        {
            if (con == null)
            {
                throw new ArgumentNullException(nameof(con));
            }

            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            var currentCulture = CultureInfo.CurrentCulture;
            var invariantCulture = CultureInfo.InvariantCulture;
            args.Message = string.Format(currentCulture, "Übertrag für Objekt {0} gestartet", realEstateId);
            args.ObjektStart = true;
            OnProgressInfo(args);
            // Each object gets its own transaction, so a skip, failed delete or database error
            // rolls back only that object's work.
            using (IDbTransaction transaction = con.BeginTransaction())
            {
                int numVorschr;
                int numVorschrZus;
                int numUsers;
                int numUsersZus;
                using (IDbCommand command = con.CreateCommand())
                {
                    // Every command on this connection is given the transaction; the later copy
                    // and update helpers receive it as well.
                    command.Transaction = transaction; // better: Transaction angeben, so wird sie später beim Check automatisch addiert
                    // Prüfen, ob im Zielmonat schon Daten vorhanden sind
                    command.CommandText = "SELECT count(*) FROM " + TableNamePrefixVO + "vor WHERE vokurz = ? AND vojj80 = ? AND vomm = ?";
                    // These three unnamed parameters are added once and reused by all four counts
                    // and all four deletes below, because each of those statements has exactly
                    // three placeholders in the same order: object code, year offset, month. For
                    // 2024-03 they are the code, 44 and 3.
                    command.AddUnnamedParameter(realEstateId);
                    command.AddUnnamedParameter(DestYear - 1980);
                    command.AddUnnamedParameter(DestMonth);
                    // The count is cast straight to int, which matches what count(*) returns on
                    // SQL Server.
                    numVorschr = (int)command.ExecuteScalar();

                    // vor_4 stores its month plus 20, so subtracting 20 lets the plain DestMonth
                    // parameter match; a stored v4mm of 23 matches month 3.
                    command.CommandText = "SELECT count(*) FROM " + TableNamePrefixV4 + "vor_4 WHERE v4kurz = ? AND v4jj80 = ? AND v4mm - 20 = ?";
                    numVorschrZus = (int)command.ExecuteScalar();

                    command.CommandText = "SELECT count(*) FROM " + TableNamePrefixMI + "miet WHERE mikurz = ? AND mijj80 = ? AND mimm = ?";
                    numUsers = (int)command.ExecuteScalar();

                    command.CommandText = "SELECT count(*) FROM " + TableNamePrefixM2 + "miet2 WHERE m2kurz = ? AND m2jj80 = ? AND m2mm = ?";
                    numUsersZus = (int)command.ExecuteScalar();

                    Console.WriteLine();
                    args.Message = string.Format(currentCulture, "Bei Objekt {0} sind {1} Vorschreibungen, {2} Vorschreibungszusatzaten, {3} Nutzer, {4} Nutzerzusatzdaten im Zielmonat vorhanden", realEstateId, numVorschr, numVorschrZus, numUsers, numUsersZus);


                    OnProgressInfo(args);

                    // Any existing row in any of the four tables triggers the confirmation; with
                    // all counts at zero the delete block is skipped entirely.
                    if (numVorschr > 0 || numUsers > 0 || numUsersZus > 0 || numVorschrZus > 0)
                    {
                        // Skip is cleared so that a skip chosen for an earlier object does not
                        // carry over; Cancel is not cleared here.
                        args.Skip = false;
                        // fragt nach dem Überschreiben (benutzt args.Skip/Cancel)
                        if (OnOverwriteConfirmation(args))
                        {
                            // Benutzer hat Skip/Cancel gesetzt
                            transaction.Rollback();
                            args.Message = string.Format(currentCulture, "Übertrag von Objekt {0} durch Benutzer übersprungen.", realEstateId);
                            args.Skipped += 1;
                            args.LastException = new OperationCanceledException(args.Message);
                            args.ObjektEnde = true;
                            OnProgressInfo(args);
                            return;
                        }

                        // Löschen der Daten im Zielmonat
                        command.CommandText = "DELETE FROM " + TableNamePrefixVO + "vor WHERE vokurz = ? AND vojj80 = ? AND vomm = ?";
                        // The deletes reuse the same command and parameters and stay uncommitted
                        // until the copies and adjustments below have succeeded.
                        int numVorschrDeleted = command.ExecuteNonQuery();

                        command.CommandText = "DELETE FROM " + TableNamePrefixVO + "vor_4 WHERE v4kurz = ? AND v4jj80 = ? AND v4mm - 20 = ?";
                        int numVorschrZusDeleted = command.ExecuteNonQuery();

                        command.CommandText = "DELETE FROM " + TableNamePrefixMI + "miet WHERE mikurz = ? AND mijj80 = ? AND mimm = ?";
                        int numUsersDeleted = command.ExecuteNonQuery();

                        command.CommandText = "DELETE FROM " + TableNamePrefixM2 + "miet2 WHERE m2kurz = ? AND m2jj80 = ? AND m2mm = ?";
                        int numUsersZusDeleted = command.ExecuteNonQuery();

                        args.Message = string.Format(currentCulture, "{0} von {1} Vorschreibungen, ", numVorschrDeleted, numVorschr);
                        args.Message += string.Format(currentCulture, "{0} von {1} Vorschreibungenszusatzdaten, ", numVorschrZusDeleted, numVorschrZus);
                        args.Message += string.Format(currentCulture, "{0} von {1} Nutzerdaten, ", numUsersDeleted, numUsers);
                        args.Message += string.Format(currentCulture, "{0} von {1} Nutzerzusatzdaten gelöscht", numUsersZusDeleted, numUsersZus);
                        // Compares the counted and deleted rows for vor, miet and miet2; the vor_4
                        // deletion count only appears in the message. For example, 5 counted and 4
                        // deleted vor rows rolls back and ends this object as a failure.
                        if (numVorschr == numVorschrDeleted && numUsers == numUsersDeleted && numUsersZus == numUsersZusDeleted)
                        {
                            args.Message = string.Format(currentCulture, "Daten im Zielmonat gelöscht: {0}", args.Message);
                            OnProgressInfo(args);
                        }
                        else
                        {
                            args.Message = string.Format(currentCulture, "Konnte nicht alle Daten im Zielmonat löschen: {0}", args.Message);
                            args.Failures += 1;
                            args.LastException = new ApplicationException(args.Message);
                            args.ObjektEnde = true;
                            OnProgressInfo(args);
                            transaction.Rollback();
                            return;
                        }
                    }
                }

                try
                {
                    // Single quotes are doubled because the code is written into the WHERE strings
                    // below rather than passed as a parameter; a null code stays null and
                    // concatenates as empty text.
                    string escapedId = realEstateId?.Replace("'", "''");

                    // Source and destination table are the same: the filter selects the source
                    // month's rows for this object, and the SET list moves the copies to the
                    // destination month and zeroes vouebv1 to vouebv3. The returned number is only
                    // used in the final message.
                    int numTakenOverVorschr = CopyUsingTempTable(con, transaction,
                                                TableNamePrefixVO + "vor",
                                                TableNamePrefixVO + "vor",
                                                "where vokurz = '" + escapedId + "' and vojj80 = " + (SourceYear - 1980).ToString(invariantCulture) + " and vomm = " + SourceMonth.ToString(invariantCulture),
                                                "vouebv1 = 0, vouebv2 = 0, vouebv3 = 0, vojj80 = " + (DestYear - 1980).ToString(invariantCulture) + ", vomm = " + DestMonth.ToString(invariantCulture), args);

                    // Both months carry the +20 offset here, so copying from December to January
                    // filters on v4mm = 32 and writes v4mm = 21.
                    int numTakenOverVorschrZus = CopyUsingTempTable(con, transaction,
                                                TableNamePrefixVO + "vor_4",
                                                TableNamePrefixVO + "vor_4",
                                                "where v4kurz = '" + escapedId + "' and v4jj80 = " + (SourceYear - 1980).ToString(invariantCulture) + " and v4mm = " + (SourceMonth + 20).ToString(invariantCulture),
                                                "v4jj80 = " + (DestYear - 1980).ToString(invariantCulture) + ", v4mm = " + (DestMonth + 20).ToString(invariantCulture), args);


                    // Same pattern for miet: copies of the source-month rows get the destination
                    // year offset and month.
                    int numTakenOverUsers = CopyUsingTempTable(con, transaction,
                                                TableNamePrefixMI + "miet",
                                                TableNamePrefixMI + "miet",
                                                "where mikurz = '" + escapedId + "' and mijj80 = " + (SourceYear - 1980).ToString(invariantCulture) + " and mimm =  " + SourceMonth.ToString(invariantCulture),
                                                "mijj80 = " + (DestYear - 1980).ToString(invariantCulture) + ", mimm = " + DestMonth.ToString(invariantCulture), args);

                    // Same pattern for miet2, keyed on the m2 columns.
                    int numTakenOverUsersZus = CopyUsingTempTable(con, transaction,
                                                TableNamePrefixM2 + "miet2",
                                                TableNamePrefixM2 + "miet2",
                                                "where m2kurz = '" + escapedId + "' and m2jj80 = " + (SourceYear - 1980).ToString(invariantCulture) + " and m2mm =  " + SourceMonth.ToString(invariantCulture),
                                                "m2jj80 = " + (DestYear - 1980).ToString(invariantCulture) + ", m2mm = " + DestMonth.ToString(invariantCulture), args);

                    // Betragsfelder im Zielmonat auf 0 setzen (für Fix-/Pauschalkomponenten)
                    List<string> msgsSetAmountsToZero = SetAmountsToZero(con, transaction, realEstateId);

                    // Status im Zielmonat anpassen (A, N, L, E < K, D, T)
                    List<string> msgsUpdateHabitationState = Parameters.Instance.UpdateHabitationStates ?
                                        UpdateHabitationStates(con, transaction, realEstateId) : new List<string>();

                    // Joins the messages from the amount step and, when the global
                    // UpdateHabitationStates parameter is on, the status step; both ran on the
                    // copied destination rows inside the transaction.
                    List<string> msgsFinal = new List<string>();
                    msgsFinal.AddRange(msgsSetAmountsToZero);
                    msgsFinal.AddRange(msgsUpdateHabitationState);
                    string suffix = msgsFinal.JoinAsString(", ");
                    // The "; " separator is added only when there is something to append, so the
                    // final message ends cleanly otherwise.
                    if (!string.IsNullOrWhiteSpace(suffix))
                    {
                        suffix = "; " + suffix;
                    }
                    // Commit happens before the success message; a DbException thrown by Commit is
                    // handled by the catch below like any other database error.
                    transaction.Commit();
                    args.Message = string.Format(currentCulture, "Objekt {0} fertig übertragen\n{1} Vorschreibungen, {2} Vorschreibungenszusatzdaten, {3} Nutzer, {4} Nutzerzusatzdaten{5}",
                        realEstateId, numTakenOverVorschr, numTakenOverVorschrZus, numTakenOverUsers, numTakenOverUsersZus, suffix);
                    args.Successes += 1;
                    args.ObjektEnde = true;
                    OnProgressInfo(args);
                }
                catch (DbException ex)
                {
                    // Only DbException is caught; any other exception leaves Execute. The
                    // transaction is not committed and is disposed when the using block ends, and
                    // because Cancel is not set, Execute goes on with the next object.
                    args.Message = string.Format(currentCulture, "Fehler beim Übertrag von Objekt {0}: {1}", realEstateId, ex.Message);
                    args.LastException = ex;
                    args.Failures += 1;
                    args.ObjektEnde = true;
                    OnProgressInfo(args);
                }
            }
        }

        /// <summary>
        /// Reads the first destination-month vor row for the object and zeroes the amounts of
        /// components whose text starts with "N:" or "D:". Fixkomponente amounts are cleared in
        /// both miet (mifbetr) and vor (vofbetr), Pauschalkomponente amount and base only in vor.
        /// It returns messages describing what was or was not changed.
        /// </summary>
        private List<string> SetAmountsToZero(IDbConnection con, IDbTransaction transaction, string realEstateId)
        {
            // die Namen der Betragsfelder müssen mit dem dokumentierten Prinzip übereinstimmen
            // CAUTION: 50 is hardcoded so much here.....
            CultureInfo invariantCulture = CultureInfo.InvariantCulture;

            // Builds five groups of 50 column names, for example voftext1 to voftext50; together
            // the SELECT list has 250 columns in the order voftext, voptext, vofbetr, vopbetr,
            // vopbasis.
            var voftext = Enumerable.Range(1, 50).Select(i => "voftext" + i).ToArray();
            var voptext = Enumerable.Range(1, 50).Select(i => "voptext" + i).ToArray();
            var vofbetr = Enumerable.Range(1, 50).Select(i => "vofbetr" + i).ToArray();
            var vopbetr = Enumerable.Range(1, 50).Select(i => "vopbetr" + i).ToArray();
            var vopbasis = Enumerable.Range(1, 50).Select(i => "vopbasis" + i).ToArray();
#pragma warning disable SA1312

            string[] voftextImp = new string[50]; // hier Details, wie die Daten danach sind (D: = Daten; N: = Nebenkosten, sonst Miete o.a.)
            string[] voptextImp = new string[50];
            decimal[] vofbetrImp = new decimal[50];
            decimal[] vopbetrImp = new decimal[50];
            decimal[] vopbasisImp = new decimal[50];

            string fields = voftext.Concat(voptext).Concat(vofbetr).Concat(vopbetr).Concat(vopbasis).JoinAsString(", ");
            string vojj = (DestYear - 1980).ToString(invariantCulture);
            string vomm = DestMonth.ToString(invariantCulture);
            List<string> messages = new List<string>();
            using (var cm = con.CreateCommand())
            {
                cm.Transaction = transaction;
                // Year offset and month are written into the text as invariant integers; only the
                // object code is a parameter.
                cm.CommandText = $"SELECT {fields} FROM {TableNamePrefixVO}vor  WHERE vokurz = ? AND vojj80 = {vojj} AND vomm = {vomm}";
                cm.AddParameter(realEstateId);
                using var dr = cm.ExecuteReader();
                // Only the first returned row is used; with no row no update runs and the single
                // message is returned.
                if (!dr.Read())
                {
                    messages.Add("Keine Anpassungen durchgeführt: Keine Vorschreibungsdaten im Zielmonat gefunden");
                    return messages;
                }

                // The same ix is handed to every read, and the five loops read in the order the
                // five name groups were joined into fields; reordering either one breaks the
                // mapping of values to arrays.
                int ix = 0;
                for (int i = 0; i < 50; i++)
                {
                    voftextImp[i] = dr.GetAsString(ref ix);
                }

                for (int i = 0; i < 50; i++)
                {
                    voptextImp[i] = dr.GetAsString(ref ix);
                }

                for (int i = 0; i < 50; i++)
                {
                    vofbetrImp[i] = dr.GetAsDecimal(ref ix);
                }

                for (int i = 0; i < 50; i++)
                {
                    vopbetrImp[i] = dr.GetAsDecimal(ref ix);
                }

                for (int i = 0; i < 50; i++)
                {
                    vopbasisImp[i] = dr.GetAsDecimal(ref ix);
                }

            }
            #pragma warning restore SA1312
            // Returns early unless at least one Fixkomponente text carries an "N:" or "D:" marker.
            if (!voftextImp.Any(t => t.StartsWith("N:") || t.StartsWith("D:")))
            {
                messages.Add("Keine Anpassungen durchgeführt: Keine Markierungen gefunden");
                return messages;
            }

            List<string> fieldsToZeroMi = new List<string>();
            List<string> fieldsToZeroVor = new List<string>();
            // Example: voftext3 = "N:..." with vofbetr3 = 12.50 adds "mifbetr3 = 0" and "vofbetr3
            // = 0" and the message "3. Fixkomponente auf 0 gesetzt"; a marked Pauschalkomponente
            // is cleared when either its amount or its base is nonzero.
            for (int i = 0; i < 50; i++)
            {
                if (voftextImp[i].StartsWith("N:") || voftextImp[i].StartsWith("D:"))
                {
                    if (vofbetrImp[i] != 0) // das sind die Daten die Teil des Durchschnittsbetrags sind
                    {
                        messages.Add($"{i + 1}. Fixkomponente auf 0 gesetzt");
                        fieldsToZeroMi.Add("mifbetr" + (i + 1) + " = 0");
                        fieldsToZeroVor.Add("vofbetr" + (i + 1) + " = 0");
                    }
                }
                if (voptextImp[i].StartsWith("N:") || voptextImp[i].StartsWith("D:"))
                {
                    if (vopbetrImp[i] != 0 || vopbasisImp[i] != 0) // dies sind die Daten, die als monatliche Abschlagszahlungen dienen (Basisbetrag_jährlich / 12))
                    {
                        messages.Add($"{i + 1}. Pauschalkomponente auf 0 gesetzt");
                        fieldsToZeroVor.Add("vopbetr" + (i + 1) + " = 0");
                        fieldsToZeroVor.Add("vopbasis" + (i + 1) + " = 0");
                    }
                }
            }

            // When every marked component is already zero, nothing is updated, including the date
            // fields below.
            if (fieldsToZeroMi.Count == 0 && fieldsToZeroVor.Count == 0)
            {
                messages.Add("Keine Anpassungen durchgeführt: Beträge waren schon 0");
                return messages;
            }

            // Only Fixkomponente fields have a miet counterpart; mifbetrN uses the same 1-based
            // number as vofbetrN.
            if (fieldsToZeroMi.Count > 0)
            {
                using var cm = con.CreateCommand();
                cm.Transaction = transaction;
                cm.CommandText = "UPDATE " + TableNamePrefixMI + "miet SET " + fieldsToZeroMi.JoinAsString(", ") +
                                 " WHERE mikurz = ? AND  mijj80 = " + vojj + " AND mimm = " + vomm;
                cm.AddParameter(realEstateId);
                cm.ExecuteNonQuery();
            }

            // Belegkopf: die drei letzten Datumsfelder des Belegkopfs im Zielmonat löschen
            fieldsToZeroVor.Add("vobkdatv1 = 0");
            fieldsToZeroVor.Add("vobkdatv2 = 0");
            fieldsToZeroVor.Add("vobkdatv3 = 0");

            // The vor update always runs at this point and also zeroes vobkdatv1 to vobkdatv3, so
            // it runs even when only miet amounts changed.
            using (var cm = con.CreateCommand())
            {
                cm.Transaction = transaction;
                cm.CommandText = "UPDATE " + TableNamePrefixVO + "vor SET " + fieldsToZeroVor.JoinAsString(", ") +
                                 " WHERE vokurz = ? AND vojj80 = " + vojj + " AND vomm = " + vomm;
                cm.AddParameter(realEstateId);
                cm.ExecuteNonQuery();
            }

            return messages;
        }

        /// <summary>
        /// Sets each destination-month miet status to the character stored in mibem for that month,
        /// but only where that character is A, N, L or E and differs from the current status. When
        /// at least one row changed, it also zeroes the three vobkdatv fields in vor.
        /// </summary>
        private List<string> UpdateHabitationStates(IDbConnection con, IDbTransaction transaction, string realEstateId)
        {
            CultureInfo invariantCulture = CultureInfo.InvariantCulture;
            string vojj = (DestYear - 1980).ToString(invariantCulture);
            string vomm = DestMonth.ToString(invariantCulture);
            List<string> messages = new List<string>();
            bool anyChange = false;
            using (var cm = con.CreateCommand())
            {
                cm.Transaction = transaction;
                // SUBSTRING is 1-based, so month m reads character 23+m of mibem; for month 3 that
                // is character 26, and if it is 'N' while mistat is 'A', mistat becomes 'N'. The
                // SQL Server OUTPUT clause returns one row per changed record with its old and new
                // status.
                cm.CommandText = new System.Text.StringBuilder()
                                    .AppendLine("UPDATE " + TableNamePrefixMI + "miet ")
                                    .AppendLine("SET mistat = SUBSTRING(mibem, 23+mimm, 1)")
                                    .AppendLine("OUTPUT inserted.mikurz, inserted.mijj80, inserted.mimm, inserted.milfdnr, deleted.mistat, inserted.mistat, inserted.mibem")
                                    .AppendLine("WHERE mikurz = ? AND mijj80 = ? AND mimm = ? AND SUBSTRING(mibem, 23+mimm, 1) IN ('A', 'N', 'L', 'E') AND SUBSTRING(mibem, 23+mimm, 1) != mistat").ToString();
                // Parameter order must match the placeholders: object code, year offset, month;
                // year and month are passed here as their invariant strings.
                cm.AddParameter(realEstateId);
                cm.AddParameter(vojj);
                cm.AddParameter(vomm);
                using var dr = cm.ExecuteReader();
                // Jede zurückgelieferte Zeile ist eine tatsächliche Statusänderung eines Nutzers
                while (dr.Read())
                {
                    anyChange = true;
                    // Column 3 is milfdnr, column 4 the status before the update (deleted) and
                    // column 5 the status after it (inserted).
                    messages.Add($"Für Nutzer {dr.GetAsInteger(3)} den Status von {dr.GetAsString(4)} auf {dr.GetAsString(5)} geändert");
                }

                // No returned rows means no status changed, so vor is left untouched.
                if (!anyChange)
                {
                    messages.Add("Keine Anpassungen durchgeführt: Keine Nutzerstatuswerte anzupassen");
                    return messages;
                }
            }

            if (anyChange)
            {
                // Belegkopf: die drei letzten Datumsfelder des Belegkopfs im Zielmonat löschen,
                // weil der Belegkopf neu aufgelegt wird.

                List<string> fieldsToNull = new List<string>
                {
                    "vobkdatv1 = 0",
                    "vobkdatv2 = 0",
                    "vobkdatv3 = 0"
                };

                // Runs only after at least one status change.
                using var cm = con.CreateCommand();
                cm.Transaction = transaction;
                cm.CommandText = "UPDATE " + TableNamePrefixVO + "vor SET " + fieldsToNull.JoinAsString(", ") +
                                 " WHERE vokurz = ? AND vojj80 = " + vojj + " AND vomm = " + vomm;
                cm.AddParameter(realEstateId);
                cm.ExecuteNonQuery();
            }

            return messages;
        }
    }

    /// <summary>
    /// DataTable subclass with helpers for reading or writing a run of neighbouring columns in one
    /// row and for reading one cell with a fallback value; it is serializable and keeps the
    /// serialization constructor that this requires.
    /// </summary>
    [Serializable]
    public class DataTableHelper : DataTable
    {
        public DataTableHelper(string tableName) : base(tableName)
        {
        }

        // Required for deserialization when the row type is serializable.
#pragma warning disable SER  // Deserialization ctors have no testable seams
        protected DataTableHelper(System.Runtime.Serialization.SerializationInfo info,
                                  System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
#pragma warning restore SER

        /// <summary>
        /// Adds nothing to the base serialization; it only forwards to DataTable.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Copies len cells starting at the column named firstColName into a new immutable array,
        /// for example 50 amounts starting at vofbetr1. A missing column name gives index -1, which
        /// makes Array.Copy throw, and cells whose values are not of type T (such as DBNull for a
        /// value type) make the copy fail.
        /// </summary>
        public System.Collections.Immutable.ImmutableArray<T> GetValues<T>(DataRow row, string firstColName, int len)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            int ix = row.Table.Columns.IndexOf(firstColName); // find index for column this way, because it is difficult to pass the index around and ensure it is right
            T[] values = new T[len];
            Array.Copy(row.ItemArray, ix, values, 0, len);
            return
                System.Collections.Immutable.ImmutableArray.Create(values);
        }

        /// <summary>
        /// Writes Math.Min(len, value.Count) items into consecutive columns starting at
        /// firstColName; with len 50 and 30 values, only the first 30 columns are changed. A
        /// missing column name makes row[-1] throw.
        /// </summary>
        public void SetValues<T>(DataRow row, string firstColName, int len, System.Collections.Generic.IList<T> value)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            int ix = row.Table.Columns.IndexOf(firstColName); // find index for column this way, because it is difficult to pass the index around and ensure it is right
            for (int i = 0; i < Math.Min(len, value.Count); i++)
            {
                row[ix + i] = value[i];
            }
        }

        /// <summary>
        /// Rows[row] throws when the index is outside the loaded rows.
        /// </summary>
        public T GetCellValue<T>(int row, string columnName, T defaultValue)
        {
            return GetCellValue(Rows[row], columnName, defaultValue);
        }

        /// <summary>
        /// Returns defaultValue when the column does not exist or the cell is DBNull; otherwise it
        /// converts the cell with the invariant culture.
        /// </summary>
        public T GetCellValue<T>(DataRow row, string columnName, T defaultValue)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            int idx = row.Table.Columns.IndexOf(columnName);
            if (idx < 0)
            {
                return defaultValue;
            }

            if (row.ItemArray.Length <= idx)
            {
                return defaultValue;
            }

            if (row.IsNull(idx))
            {
                return defaultValue;
            }

            // Strings lose only trailing blanks, so a fixed-width value "AB   " comes back as
            // "AB".
            if (typeof(T) == typeof(string))
            {
                // empty spaces that stem from db
                return (T)(object)(Convert.ToString(row[idx], CultureInfo.InvariantCulture) ?? string.Empty).TrimEnd(' ');
            }
            else
            {
                // A value that cannot be converted to T makes ChangeType throw; no default is
                // returned in that case.
                return (T)System.Convert.ChangeType(row[idx], typeof(T), CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Table for the obj rows of one object, named from the prefix plus "obj"; LoadFromDB fills it,
    /// and Art and Kurzzeichen read its first row.
    /// </summary>
    [Serializable]
    public class ObjektDataTable : DataTableHelper
    {
        public string TablePrefix { get; protected set; }
        public ObjektDataTable(string prefix) : base(prefix + "obj")
        {
            TablePrefix = prefix;
        }

        // Required for deserialization when the row type is serializable.
#pragma warning disable SER  // Deserialization ctors have no testable seams
        protected ObjektDataTable(System.Runtime.Serialization.SerializationInfo info,
                                  System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
#pragma warning restore SER

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Runs without a transaction and uses the unnamed object-code parameter; the result is
        /// true only when exactly one row is in the table after loading.
        /// </summary>
        public bool LoadFromDB(IDbConnection con, string realEstateId)
        {
            if (con == null)
            {
                throw new ArgumentNullException(nameof(con));
            }

            using (var cm = con.CreateCommand())
            {
                // db requires parameters in exact order. No time to build enhanced db lib. This is a fast working approach
                cm.AddUnnamedParameter(realEstateId);
                cm.CommandText = "SELECT * FROM " + TablePrefix + "obj WHERE obkurz = ?";
                using (var dr = cm.ExecuteReader())
                {
                    Load(dr);
                }
            }

            return Rows.Count == 1;
        }

        /// <summary>
        /// Both properties read row 0, so they throw when no row has been loaded; a null cell gives
        /// an empty string.
        /// </summary>
        public string Art => GetCellValue(0, "obart", string.Empty);
        public string Kurzzeichen => GetCellValue(0, "obkurz", string.Empty);
    }
}
