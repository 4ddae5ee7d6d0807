/*
 * Reads and writes the client's local SQLite database: reference addresses, the administrative
 * dictionaries (voivodeships, counties, municipalities, cities, streets), operators and Sidusis
 * coverage addresses. Most writes use a raw SqliteConnection built from the EF Core context's
 * connection string, with an explicit transaction and one command object reused for every
 * statement. The other methods go through a SidusisCoverageContext (AddRange, RemoveRange,
 * UpdateRange, ExecuteSqlRaw, LINQ queries). Each call opens and closes its own connection or
 * context, and the static logger is the only shared state, so no call order is needed. Conflicts
 * are handled per statement: INSERT OR IGNORE keeps the stored row, and INSERT OR REPLACE
 * overwrites it.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Database;
using SidusisCoverage.Helper;
using SidusisCoverage.Model.SQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SidusisCoverage.Client
{
    /// <summary>
    /// Has only static members, so callers never create an instance; every method is self-contained
    /// and leaves nothing open after it returns.
    /// </summary>
    public class SqliteQuery
    {
        /// <summary>
        /// Shared by all methods. Query text is logged at Trace once per statement, so a bulk call
        /// emits one Trace line per record when that level is on, while summaries go to Debug or
        /// Info.
        /// </summary>
        static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Inserts reference addresses in one transaction and returns the sum of the row counts
        /// SQLite reports. With INSERT OR IGNORE, a record that hits a uniqueness constraint adds
        /// 0, so 10 records with 3 collisions return 7. An empty list commits an empty transaction
        /// and returns 0.
        /// </summary>
        public static int ReferenceAddressInsertBulk(List<ADDRESS_REFERENCE> recs)
        {
            int result = 0;
            // The context is created only to read its connection string, so this raw connection
            // opens the same database file that EF Core uses elsewhere in the class.
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                // Starting the transaction before the loop puts every insert into one commit. If
                // any ExecuteNonQuery throws, Commit is never reached and disposing the
                // transaction rolls the whole batch back.
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (ADDRESS_REFERENCE rec in recs)
                    {
                        // Ignoruj gdy duplikowane dane
                        string query = @"INSERT OR IGNORE INTO ADDRESS_REFERENCE (KOD_GMINY, GMINA, KOD_MIEJSCOWOSC, MIEJSCOWOSC, KOD_ULICA, ULICA, NR_DOMU, SZEROKOSC, DLUGOSC)";
                        query += " VALUES(@kodGminy, @gmina, @kodMiejscowosc, @miejscowosc, @kodUlica, @ulica, @nrDomu, @szerokosc, @dlugosc)";
                        logger.Trace("\t" + query);

                        // The same command serves every record, so its connection, transaction and
                        // text are assigned on each pass before its parameters are rebuilt.
                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        // Clearing is needed because the command is reused. Without it, the
                        // previous record's parameters would stay and the same names would be
                        // added a second time.
                        command.Parameters.Clear();
                        // Text values go through AsText, so a null property is stored as an empty
                        // string, not as SQL NULL.
                        command.Parameters.AddWithValue("@kodGminy", AsText(rec.KOD_GMINY));
                        command.Parameters.AddWithValue("@gmina", AsText(rec.GMINA));
                        command.Parameters.AddWithValue("@kodMiejscowosc", AsText(rec.KOD_MIEJSCOWOSC));
                        command.Parameters.AddWithValue("@miejscowosc", AsText(rec.MIEJSCOWOSC));
                        command.Parameters.AddWithValue("@kodUlica", AsText(rec.KOD_ULICA));
                        command.Parameters.AddWithValue("@ulica", AsText(rec.ULICA));
                        command.Parameters.AddWithValue("@nrDomu", AsText(rec.NR_DOMU));
                        // Coordinates are bound as numeric values, which the BETWEEN filters in
                        // ReferenceAddressFind compare against.
                        command.Parameters.AddWithValue("@szerokosc", rec.SZEROKOSC);
                        command.Parameters.AddWithValue("@dlugosc", rec.DLUGOSC);
                        // ExecuteNonQuery returns 1 for an inserted row and 0 for an ignored one,
                        // so the running total counts only new rows.
                        result = result + command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                // Logged after the transaction block has ended, so the number reflects committed
                // inserts.
                logger.Debug($"\tDb - Zapisano adresy referencyjne ({result})");
            }
            return result;
        }

        //dostęp do paczek adresów
        public static List<ADDRESS_REFERENCE> ReferenceAddressFind(double minLat, double maxLat, double minLon, double maxLon)
        {
            // Returns reference addresses whose latitude and longitude both fall inside the given
            // box. BETWEEN is inclusive at both ends, so with minLat 52.0 and maxLat 52.5 a point
            // at exactly 52.5 is included. If a minimum is larger than its maximum, no row matches
            // and the list is empty.
            List<ADDRESS_REFERENCE> result = new List<ADDRESS_REFERENCE>();

            using SqliteConnection connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString);
            // The using declaration on the connection disposes it when the method ends; the
            // explicit Close inside the command block runs earlier.
            connection.Open();
            using (SqliteCommand command = new SqliteCommand())
            {
                // SELECT * pulls every column into the DataTable, but only three of them are
                // copied into the results below.
                string query = @"SELECT * FROM ADDRESS_REFERENCE WHERE (SZEROKOSC Between @minLat AND @maxLat) and (DLUGOSC  between @minLon AND @maxLon)";
                var table = new DataTable();
                command.CommandText = query;
                command.Connection = connection;
                command.Parameters.AddWithValue("@minLat", minLat);
                command.Parameters.AddWithValue("@maxLat", maxLat);
                command.Parameters.AddWithValue("@minLon", minLon);
                command.Parameters.AddWithValue("@maxLon", maxLon);
                using SqliteDataReader reader = command.ExecuteReader();
                // DataTable.Load reads the whole result set into memory before any conversion, so
                // memory use grows with the number of addresses inside the box.
                table.Load(reader);
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Each result carries only ID, SZEROKOSC and DLUGOSC, and every other property
                    // keeps its default, so callers cannot use address text or codes from this
                    // list. SQLite integers come back as long, and Convert.ToInt32 throws
                    // OverflowException for an ID above int.MaxValue.
                    result.Add(new ADDRESS_REFERENCE
                    {
                        ID = Convert.ToInt32(table.Rows[i].Field<long>("ID")),
                        SZEROKOSC = table.Rows[i].Field<double>("SZEROKOSC"),
                        DLUGOSC = table.Rows[i].Field<double>("DLUGOSC")
                    });
                }
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Sets ISNEW to false on every row of ADDRESS_REFERENCE in one statement with no WHERE
        /// clause. ReferenceAddressInsertBulk does not list ISNEW, so rows added later get whatever
        /// value the table definition supplies.
        /// </summary>
        internal static void ReferenceAddressOld()
        {
            using (var context = new SidusisCoverageContext())
            {
                context.Database.ExecuteSqlRaw("UPDATE ADDRESS_REFERENCE SET ISNEW = false");
            }
        }

        /// <summary>
        /// Bulk insert of voivodeships, including the selection flag, in one transaction. A row
        /// that hits a uniqueness constraint is skipped, so an already stored voivodeship keeps its
        /// old name and selection. No count is returned.
        /// </summary>
        public static void VoivodeshipsInsert(List<TERYT_VOIVODESHIP> items)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (TERYT_VOIVODESHIP item in items)
                    {
                        // Ignoruj gdy duplikowane dane
                        string query = "INSERT OR IGNORE INTO TERYT_VOIVODESHIP(CODE, NAME, ISSELECTED) ";
                        query += "VALUES ( @code, @name, @isSelected)";
                        logger.Trace("\t" + query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        // Needed because the command is reused, as in the reference-address loop.
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@code", item.CODE);
                        command.Parameters.AddWithValue("@name", AsText(item.NAME));
                        // The bool is handed to the provider as is; Microsoft.Data.Sqlite stores
                        // it as integer 0 or 1.
                        command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Single-row form of VoivodeshipsInsert with the same ignore-on-conflict rule. The command
        /// is new, so nothing needs clearing, and the transaction still commits the single
        /// statement explicitly.
        /// </summary>
        public static void VoivodeshipInsert(TERYT_VOIVODESHIP item)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    // Ignoruj gdy duplikowane dane
                    string query = "INSERT OR IGNORE INTO TERYT_VOIVODESHIP(CODE, NAME, ISSELECTED) ";
                    query += "VALUES ( @code, @name, @isSelected)";
                    logger.Trace("\t" + query);

                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@code", item.CODE);
                    command.Parameters.AddWithValue("@name", AsText(item.NAME));
                    command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Bulk insert of counties. The parent code is read from item.VOIVODESHIP, so every item
        /// must have that object set; otherwise a NullReferenceException escapes and the
        /// uncommitted batch rolls back. ISSELECTED is not written, so new rows take the table's
        /// default.
        /// </summary>
        internal static void CountiesInsert(IEnumerable<TERYT_COUNTY> items)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (var item in items)
                    {
                        // Ignoruj gdy duplikowane dane
                        string query = "INSERT OR IGNORE INTO TERYT_COUNTY (CODE, NAME, VOIDESHIP_CODE ) ";
                        query += "VALUES (@code, @name, @voivodeshipCode)";

                        logger.Trace("\t" + query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@code", item.CODE);
                        command.Parameters.AddWithValue("@name", AsText(item.NAME));
                        // The parent code comes from the navigation object, not from a scalar
                        // property on the county.
                        command.Parameters.AddWithValue("@voivodeshipCode", item.VOIVODESHIP.CODE);
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Writes one county with INSERT OR REPLACE and includes ISSELECTED. A stored county that
        /// conflicts is rewritten with these values, so a changed selection flag is saved, whereas
        /// CountiesInsert would skip that row.
        /// </summary>
        internal static void CountyInsert(TERYT_COUNTY item)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    // REPLACE deletes the conflicting row and inserts a new one, so any column not
                    // listed here falls back to its default on the new row.
                    string query = "INSERT OR REPLACE INTO TERYT_COUNTY (CODE, NAME, VOIDESHIP_CODE, ISSELECTED ) ";
                    query += "VALUES (@code, @name, @voivodeshipCode, @isSelected)";
                    logger.Trace("\t" + query);

                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@code", item.CODE);
                    command.Parameters.AddWithValue("@name", AsText(item.NAME));
                    command.Parameters.AddWithValue("@voivodeshipCode", item.VOIVODESHIP.CODE);
                    command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Bulk insert of municipalities. Both parent codes are reached through item.COUNTIES, and
        /// the voivodeship code through COUNTIES.VOIVODESHIP, so that two-level chain must be set
        /// on every item. ISSELECTED is left out, as in CountiesInsert.
        /// </summary>
        internal static void MunicipalitiesInsert(IEnumerable<TERYT_MUNICIPALITY> items)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (var item in items)
                    {
                        // Ignoruj gdy duplikowane dane
                        string query = "INSERT OR IGNORE INTO TERYT_MUNICIPALITY (CODE, NAME, COUNTIES_CODE, VOIVODESHIP_CODE ) ";
                        query += "VALUES ( @code, @name , @countyCode, @voivodeshipCode)";

                        logger.Trace("\t" + query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@code", item.CODE);
                        command.Parameters.AddWithValue("@name", AsText(item.NAME));
                        command.Parameters.AddWithValue("@countyCode", item.COUNTIES.CODE);
                        // The voivodeship code is taken from the municipality's county, so the
                        // stored value always matches the voivodeship of that county object.
                        command.Parameters.AddWithValue("@voivodeshipCode", item.COUNTIES.VOIVODESHIP.CODE);
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Single municipality write that also stores ISSELECTED but keeps OR IGNORE. Unlike
        /// CountyInsert, an already stored municipality keeps its old selection flag.
        /// </summary>
        internal static void MunicipalityInsert(TERYT_MUNICIPALITY item)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    // Ignoruj gdy duplikowane dane
                    string query = "INSERT OR IGNORE INTO TERYT_MUNICIPALITY (CODE, NAME, COUNTIES_CODE, VOIVODESHIP_CODE, ISSELECTED) ";
                    query += "VALUES ( @code, @name , @countyCode, @voivodeshipCode, @isSelected)";

                    logger.Trace("\t" + query);

                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@code", item.CODE);
                    command.Parameters.AddWithValue("@name", AsText(item.NAME));
                    command.Parameters.AddWithValue("@countyCode", item.COUNTIES.CODE);
                    command.Parameters.AddWithValue("@voivodeshipCode", item.COUNTIES.VOIVODESHIP.CODE);
                    command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Bulk insert of cities with their type and both street flags. The municipality code comes
        /// from item.MUNICIPALITY, which must be set for every item. ISSELECTED is not written.
        /// </summary>
        internal static void CitiesInsert(IEnumerable<TERYT_CITY> items)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (var item in items)
                    {
                        // Ignoruj gdy duplikowane dane
                        string query = "INSERT OR IGNORE INTO TERYT_CITY (CODE, NAME, CITY_TYPE, MUNICIPALITY_CODE, HAS_STREETS, HAS_NO_STREETS ) ";
                        query += "VALUES ( @code, @name , @cityType, @municipalityCode, @hasStreets, @hasNoStreets)";

                        logger.Trace("\t" + query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@code", item.CODE);
                        command.Parameters.AddWithValue("@name", AsText(item.NAME));
                        command.Parameters.AddWithValue("@cityType", item.CITY_TYPE);
                        command.Parameters.AddWithValue("@municipalityCode", item.MUNICIPALITY.CODE);
                        command.Parameters.AddWithValue("@hasStreets", item.HAS_STREETS);
                        command.Parameters.AddWithValue("@hasNoStreets", item.HAS_NO_STREETS);
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Single-city form of CitiesInsert that adds ISSELECTED. A conflicting stored city is left
        /// unchanged.
        /// </summary>
        internal static void CityInsert(TERYT_CITY item)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    // Ignoruj gdy duplikowane dane
                    string query = "INSERT OR IGNORE INTO TERYT_CITY (CODE, NAME, CITY_TYPE, MUNICIPALITY_CODE, HAS_STREETS, HAS_NO_STREETS, ISSELECTED ) ";
                    query += "VALUES ( @code, @name , @cityType, @municipalityCode, @hasStreets, @hasNoStreets, @isSelected)";

                    logger.Trace("\t" + query);

                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@code", item.CODE);
                    command.Parameters.AddWithValue("@name", AsText(item.NAME));
                    command.Parameters.AddWithValue("@cityType", item.CITY_TYPE);
                    command.Parameters.AddWithValue("@municipalityCode", item.MUNICIPALITY.CODE);
                    command.Parameters.AddWithValue("@hasStreets", item.HAS_STREETS);
                    command.Parameters.AddWithValue("@hasNoStreets", item.HAS_NO_STREETS);
                    command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Bulk insert of streets. Unlike the other dictionary bulk methods, it writes ISSELECTED
        /// and takes the parent city from the scalar CITY_CODE property, so no navigation object is
        /// needed.
        /// </summary>
        internal static void StreetsInsert(IEnumerable<TERYT_STREET> items)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (var item in items)
                    {
                        // Ignoruj gdy duplikowane dane
                        string query = "INSERT OR IGNORE INTO TERYT_STREET (CODE, NAME, CITY_CODE, ISSELECTED ) ";
                        query += "VALUES ( @code, @name, @cityCode, @isSelected)";

                        logger.Trace("\t" + query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@code", item.CODE);
                        command.Parameters.AddWithValue("@name", AsText(item.NAME));
                        command.Parameters.AddWithValue("@cityCode", item.CITY_CODE);
                        command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Single-street form of StreetsInsert, with the same columns and the same
        /// ignore-on-conflict rule.
        /// </summary>
        internal static void StreetInsert(TERYT_STREET item)
        {
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    // Ignoruj gdy duplikowane dane
                    string query = "INSERT OR IGNORE INTO TERYT_STREET (CODE, NAME, CITY_CODE, ISSELECTED ) ";
                    query += "VALUES ( @code, @name, @cityCode, @isSelected)";

                    logger.Trace("\t" + query);

                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@code", item.CODE);
                    command.Parameters.AddWithValue("@name", AsText(item.NAME));
                    command.Parameters.AddWithValue("@cityCode", item.CITY_CODE);
                    command.Parameters.AddWithValue("@isSelected", item.ISSELECTED);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Returns true when TERYT_VOIVODESHIP holds at least one row. EF Core turns Any into an
        /// existence query, so no rows are loaded.
        /// </summary>
        public static bool IsVoivodeships()
        {
            using (var context = new SidusisCoverageContext())
            {
                return context.TERYT_VOIVODESHIP.Any();
            }
        }

        /// <summary>
        /// Adds an operator through EF Core only when no stored operator has the same
        /// IDENTYFIKATOR. Repeating the call with an identifier already present changes nothing.
        /// </summary>
        internal static void RepresentativeInsertFromFile(OPERATOR item)
        {
            using (var context = new SidusisCoverageContext())
            {
                if (!context.OPERATOR.Any(o => o.IDENTYFIKATOR == item.IDENTYFIKATOR))
                {
                    // If no stored operator is marked default, the new one becomes default. This
                    // sets the flag on the caller's object too: on an empty table, the first item
                    // saved ends up with ISDEFAULT true.
                    if (!context.OPERATOR.Any(o => o.ISDEFAULT))
                        item.ISDEFAULT = true;
                    context.OPERATOR.Add(item);
                    // SaveChanges runs only inside the duplicate check, so a skipped item causes
                    // no database write.
                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Zapis operatora danych w lokalnej bazie danych klienta.
        /// </summary>
        /// <param name="item">OPERATOR</param>
        /// <returns>Liczba zmienionych wierszy.</returns>
        public static int RepresentativeInsert(OPERATOR item)
        {
            int result = 0;
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    // INSERT OR REPLACE into DICT_OPERATOR overwrites a row that collides on a
                    // unique key, including its ISDEFAULT value. This method does not touch
                    // ISDEFAULT on any other row.
                    string query = $"INSERT OR REPLACE INTO DICT_OPERATOR(ONLINEID, OFERTA, TELEFON, EMAIL, IDENTYFIKATOR, ISDEFAULT)  VALUES";
                    query += "(@onlineId, @oferta, @telefon, @email, @identyfikator, @isDefault )";
                    logger.Trace("\t" + query);

                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@onlineId", item.ONLINEID);
                    command.Parameters.AddWithValue("@oferta", AsText(item.OFERTA));
                    command.Parameters.AddWithValue("@telefon", AsText(item.TELEFON));
                    command.Parameters.AddWithValue("@email", AsText(item.EMAIL));
                    command.Parameters.AddWithValue("@identyfikator", AsText(item.IDENTYFIKATOR));
                    command.Parameters.AddWithValue("@isDefault", item.ISDEFAULT);
                    // Only one statement runs, so the returned count is whatever SQLite reports
                    // for it, 1 when a row is written.
                    result = result + command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            return result;
        }

        // Sidusis
        public static int SidusisAddressInsertBulk(List<ADDRESS_SIDUSIS> records)
        {
            // Writes Sidusis coverage addresses in one transaction with INSERT OR REPLACE and
            // returns the summed change counts. ID is not in the column list, so rec.ID is never
            // written, and a record that conflicts on a unique column replaces the stored row.
            int result = 0;
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (ADDRESS_SIDUSIS rec in records)
                    {
                        string query = @"INSERT OR REPLACE INTO ADDRESS_SIDUSIS(ONLINE_ID, DATE_UPDATED, DATE_CREATED, IS_REAL_RANGE, ISONLINE, ISTOREMOVE, ISEXPORT,";
                        query += @" ISNEW, OPERATOR, DETALICZNA, HURTOWA, UPLINK, DOWNLINK, TECHNOLOGIA, MEDIUM_TRANS, SZEROKOSC, DLUGOSC,";
                        query += @"  NR_DOMU, KOD_ULICA, ULICA, KOD_MIEJSCOWOSC, MIEJSCOWOSC, KOD_GMINY, KOD_POWIAT, IDENTYFIKATOR, DANE_TYP)";
                        query += @" VALUES( @onlineId, @dateUpdated, @dateCreated, @isRealRange, @isOnline, @isToRemove, @isExport,";
                        query += @" @isNew, @operator, @detaliczna, @hurtowa, @uplink, @downlink, @technologia, @mediumTrans,  @szerokosc, @dlugosc,";
                        query += @" @nrDomu, @kodUlica, @ulica, @kodMiejscowosc, @miejscowosc, @kodGminy, @kodPowiat, @identyfikator, @daneTyp)";
                        logger.Trace(query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        // Required for the reused command, which gets all twenty-six parameters
                        // again on each pass.
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@onlineId", rec.ONLINE_ID);
                        // Dates go through AsText, so they are stored as their string form, and a
                        // null date becomes an empty string.
                        command.Parameters.AddWithValue("@dateUpdated", AsText(rec.DATE_UPDATED));
                        command.Parameters.AddWithValue("@dateCreated", AsText(rec.DATE_CREATED));
                        command.Parameters.AddWithValue("@isRealRange", rec.IS_REAL_RANGE);
                        command.Parameters.AddWithValue("@isOnline", rec.ISONLINE);
                        command.Parameters.AddWithValue("@isToRemove", rec.ISTOREMOVE);
                        command.Parameters.AddWithValue("@isExport", rec.ISEXPORT);
                        command.Parameters.AddWithValue("@isNew", rec.ISNEW);
                        command.Parameters.AddWithValue("@operator", AsText(rec.OPERATOR));
                        command.Parameters.AddWithValue("@detaliczna", rec.DETALICZNA);
                        command.Parameters.AddWithValue("@hurtowa", rec.HURTOWA);
                        command.Parameters.AddWithValue("@uplink", rec.UPLINK);
                        command.Parameters.AddWithValue("@downlink", rec.DOWNLINK);
                        command.Parameters.AddWithValue("@technologia", AsText(rec.TECHNOLOGIA));
                        command.Parameters.AddWithValue("@mediumTrans", AsText(rec.MEDIUM_TRANS));
                        command.Parameters.AddWithValue("@szerokosc", rec.SZEROKOSC);
                        command.Parameters.AddWithValue("@dlugosc", rec.DLUGOSC);
                        command.Parameters.AddWithValue("@nrDomu", AsText(rec.NR_DOMU));
                        // Address codes here are bound as raw values rather than through AsText.
                        command.Parameters.AddWithValue("@kodUlica", rec.KOD_ULICA);
                        command.Parameters.AddWithValue("@ulica", AsText(rec.ULICA));
                        command.Parameters.AddWithValue("@kodMiejscowosc", rec.KOD_MIEJSCOWOSC);
                        command.Parameters.AddWithValue("@miejscowosc", AsText(rec.MIEJSCOWOSC));
                        command.Parameters.AddWithValue("@kodGminy", rec.KOD_GMINY);
                        command.Parameters.AddWithValue("@kodPowiat", rec.KOD_POWIAT);
                        command.Parameters.AddWithValue("@identyfikator", AsText(rec.IDENTYFIKATOR));
                        command.Parameters.AddWithValue("@daneTyp", AsText(rec.DANE_TYP));
                        // Each written record normally adds 1 to the total returned to the caller.
                        result = result + command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
            return result;
        }

        /// <summary>
        /// EF Core path for inserting coverage addresses. AddRange marks every record as Added, and
        /// SaveChanges writes them in one transaction and returns the number of entities saved.
        /// Keys generated by the database are copied back into the records, and the elapsed time
        /// from TimeDiagnostic is added to the Info log.
        /// </summary>
        public static int SidusisAddressInsert(List<ADDRESS_SIDUSIS> records)
        {
            int result = 0;
            TimeDiagnostic time = new TimeDiagnostic();
            using (var context = new SidusisCoverageContext())
            {
                context.ADDRESS_SIDUSIS.AddRange(records);
                result = context.SaveChanges();
            }
            logger.Info($"\tWstawiono do bazy danych ({result})\t {time.Stop()}");
            return result;
        }

        /// <summary>
        /// Updates the coverage parameters of stored rows, matched by ID, in one transaction; the
        /// address and status columns are left as they are. A record whose ID matches no row adds
        /// 0, so 4 records with one unknown ID return 3.
        /// </summary>
        internal static int SidusisAddressParameterChange(List<ADDRESS_SIDUSIS> records)
        {
            int result = 0;
            TimeDiagnostic time = new TimeDiagnostic();
            using (var connection = new SqliteConnection(new SidusisCoverageContext().Database.GetDbConnection().ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand())
                {
                    foreach (ADDRESS_SIDUSIS rec in records)
                    {
                        string query = "UPDATE ADDRESS_SIDUSIS SET MEDIUM_TRANS = @mediumTrans, TECHNOLOGIA = @technologia, DOWNLINK = @downlink, UPLINK = @uplink, IS_REAL_RANGE = @isRealRange, " +
                            "HURTOWA = @hurtowa, DETALICZNA = @detaliczna, OPERATOR = @operator WHERE ID = @id";
                        logger.Trace(query);

                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = query;
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@mediumTrans", AsText(rec.MEDIUM_TRANS));
                        command.Parameters.AddWithValue("@technologia", AsText(rec.TECHNOLOGIA));
                        command.Parameters.AddWithValue("@downlink", AsText(rec.DOWNLINK));
                        command.Parameters.AddWithValue("@uplink", AsText(rec.UPLINK));
                        command.Parameters.AddWithValue("@isRealRange", rec.IS_REAL_RANGE);
                        command.Parameters.AddWithValue("@hurtowa", rec.HURTOWA);
                        command.Parameters.AddWithValue("@detaliczna", rec.DETALICZNA);
                        command.Parameters.AddWithValue("@operator", AsText(rec.OPERATOR));
                        // ID is the only match key, so each record must carry the ID of the stored
                        // row it is meant to change.
                        command.Parameters.AddWithValue("@id", rec.ID);
                        result = result + command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
            logger.Info($"\tDb -zapisano zmiany parametrów zasięgu ({result})\t{time.Stop()}");
            return result;
        }

        /// <summary>
        /// Changes only IS_REAL_RANGE, with one ExecuteSqlRaw call per record. EF Core turns the
        /// {0} and {1} placeholders into parameters rather than formatting them into the text. No
        /// explicit transaction is opened, so each update commits on its own, and an exception
        /// partway through leaves the earlier updates saved.
        /// </summary>
        internal static int AddressSidusisChangeCoverage(List<ADDRESS_SIDUSIS> records)
        {
            int result = 0;
            TimeDiagnostic time = new TimeDiagnostic();
            using (var context = new SidusisCoverageContext())
            {
                foreach (var rec in records)
                {
                    result += context.Database.ExecuteSqlRaw("UPDATE ADDRESS_SIDUSIS SET IS_REAL_RANGE = {0} WHERE ID={1}", rec.IS_REAL_RANGE, rec.ID);
                }
                logger.Info($"\tDb -zapisano zmiany typu zasięgu ({result})\t{time.Stop()}");
                return result;
            }
        }

        /// <summary>
        /// Usuwanie z bazy danych definitywne.
        /// </summary>
        internal static int SidusisAddressRemove(List<ADDRESS_SIDUSIS> records)
        {
            // RemoveRange attaches the records and marks them Deleted, so only their keys matter
            // and this context does not need to have loaded them. SaveChanges deletes them in one
            // transaction; if a key matches no row, EF Core throws DbUpdateConcurrencyException
            // and nothing is removed.
            int result = 0;
            TimeDiagnostic time = new TimeDiagnostic();
            using (var context = new SidusisCoverageContext())
            {
                context.ADDRESS_SIDUSIS.RemoveRange(records);
                result = context.SaveChanges();
            }
            logger.Info($"\tDb - usunięto adresów zasięgu ({result})\t{time.Stop()}");
            return result;
        }

        //Aktualizacja danych bazy danych
        internal static int SidusisAddressToRemove(List<ADDRESS_SIDUSIS> records)
        {
            // Rows are updated, not deleted. UpdateRange marks every property of each record as
            // modified, so the whole stored row is overwritten with the in-memory values,
            // including flags such as ISTOREMOVE set by the caller. The return value is the number
            // of entities saved, and nothing is logged.
            int result = 0;
            using (var context = new SidusisCoverageContext())
            {
                context.ADDRESS_SIDUSIS.UpdateRange(records);
                result = context.SaveChanges();
            }
            return result;
        }

        /// <summary>
        /// Converts any parameter value to text. Convert.ToString gives an empty string for null,
        /// and the ?? guarantees a non-null result, so text parameters never bind as SQL NULL.
        /// Numbers and dates are formatted with the current culture, so 1.5 becomes "1,5" under a
        /// Polish culture.
        /// </summary>
        private static string AsText(object value)
        {
            return Convert.ToString(value) ?? string.Empty;
        }
    }
}
