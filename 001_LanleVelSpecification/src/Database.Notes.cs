/*
 * Reads the single notes row whose ID is 1 from the local SQLite database. The row goes either
 * into a new NotesTable returned to the caller or into one the caller passes by reference. Each
 * overload opens its own connection per call, runs the same query and copies each column's text
 * into the matching field. On a SystemException, both add an entry named after the method to the
 * exception's Data and rethrow it.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static LanleVel.Specification.DataDefinitions;

namespace LanleVel.Specification
{
    public partial class Database
    {
        private static string dbPassword = "<db-password>";

        /// <summary>Reads All Notes</summary>
        /// <returns>NotesTable</returns>
        public NotesTable ReadAllNotes()
        {
            // If no row matches, the loop body never runs and the caller gets this new NotesTable
            // with its default field values.
            NotesTable
                t_Notes = new NotesTable();
            try
            {
                // The using block disposes the connection when it ends, even when a read or parse
                // throws partway through.
                using (SQLiteConnection
                    connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();

                    SQLiteCommand
                        command = new SQLiteCommand("select * from NOTES WHERE ID=1;", connection);

                    SQLiteDataReader
                        reader = command.ExecuteReader();

                    // The loop runs once per returned row; if several rows matched, each pass
                    // would overwrite the fields, so the last row read would win.
                    while (reader.Read())
                    {
                        // Values pass through ToString, so a database NULL comes back as an empty
                        // string rather than null. int.Parse throws FormatException when the ID
                        // text is not an integer, and the catch below takes that because it
                        // derives from SystemException.
                        t_Notes.id = int.Parse(reader["ID"]!.ToString()!);
                        t_Notes.Notes = reader["NOTES"]!.ToString()!;
                        t_Notes.Notes1 = reader["NOTES1"]!.ToString()!;
                        t_Notes.Notes2 = reader["NOTES2"]!.ToString()!;
                        t_Notes.Notes3 = reader["NOTES3"]!.ToString()!;
                        t_Notes.Notes4 = reader["NOTES4"]!.ToString()!;
                        t_Notes.Notes5 = reader["NOTES5"]!.ToString()!;
                        t_Notes.Notes6 = reader["NOTES6"]!.ToString()!;
                        t_Notes.Notes7 = reader["NOTES7"]!.ToString()!;
                        t_Notes.Notes8 = reader["NOTES8"]!.ToString()!;
                        t_Notes.CustomNotes = reader["CUSTOM_NOTES"]!.ToString()!;
                        t_Notes.CustomNotes1 = reader["CUSTOM_NOTES1"]!.ToString()!;
                        t_Notes.CustomNotes2 = reader["CUSTOM_NOTES2"]!.ToString()!;
                        t_Notes.CustomNotes3 = reader["CUSTOM_NOTES3"]!.ToString()!;
                    }
                    reader.Close();
                }
            } catch (SystemException e)
            {
                // Adds the method name to the exception's Data so callers can tell which operation
                // failed. The bare throw keeps the original stack trace.
                e.Data.Add(nameof(ReadAllNotes), nameof(ReadAllNotes));
                throw;
            }
            return t_Notes;

        }


        /// <summary>Reads the Notes</summary>.
        /// <param name="in_Notes">Object NotesTable</param>

        public void ReadAllNotes(
            ref NotesTable
                            in_Notes)
        {
            try
            {
                using (SQLiteConnection
                                    connection = new SQLiteConnection(ConnectionString, true))
                {
                    connection.Open();

                    SQLiteCommand
                        command = new SQLiteCommand("select * from NOTES WHERE ID=1;", connection);

                    SQLiteDataReader
                        reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        // Unlike the returning overload, this one leaves the id field as the
                        // caller set it. With no matching row, every field of in_Notes keeps its
                        // previous value.
                        in_Notes.Notes = reader["NOTES"]!.ToString()!;
                        in_Notes.Notes1 = reader["NOTES1"]!.ToString()!;
                        in_Notes.Notes2 = reader["NOTES2"]!.ToString()!;
                        in_Notes.Notes3 = reader["NOTES3"]!.ToString()!;
                        in_Notes.Notes4 = reader["NOTES4"]!.ToString()!;
                        in_Notes.Notes5 = reader["NOTES5"]!.ToString()!;
                        in_Notes.Notes6 = reader["NOTES6"]!.ToString()!;
                        in_Notes.Notes7 = reader["NOTES7"]!.ToString()!;
                        in_Notes.Notes8 = reader["NOTES8"]!.ToString()!;
                        in_Notes.CustomNotes = reader["CUSTOM_NOTES"]!.ToString()!;
                        in_Notes.CustomNotes1 = reader["CUSTOM_NOTES1"]!.ToString()!;
                        in_Notes.CustomNotes2 = reader["CUSTOM_NOTES2"]!.ToString()!;
                        in_Notes.CustomNotes3 = reader["CUSTOM_NOTES3"]!.ToString()!;
                    }
                    reader.Close();
                }
            }
            catch (SystemException e)
            {
                // Both overloads use the same key here, so the tag does not tell them apart.
                e.Data.Add(nameof(ReadAllNotes), nameof(ReadAllNotes));
                throw;
            }
        }

    }
}
