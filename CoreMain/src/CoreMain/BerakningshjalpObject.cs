using System.Collections.Generic;
using System.Data;
using CoreFormModel;

namespace CoreMain
{
    public partial class MainCore
    {
        /// <summary>
        /// A calculation note (beräkningshjälp) of one field: a heading, rows of specification
        /// and amount, their sum and free notes. The notes are kept in the table
        /// "Berakningshjalp" of the program's table model, one row a note row, each carrying the
        /// form, multiple, page and field it belongs to (Typ "Rad"); a note without rows has one
        /// row of Typ "Rubrik".
        /// </summary>
        public class BerakningshjalpObject
        {
            public const string TableName = "Berakningshjalp";
            private const string TypeRow = "Rad";
            private const string TypeHeading = "Rubrik";

            /// <summary>
            /// One row of a calculation note.
            /// </summary>
            public class BerakningshjalpObject_Row
            {
                public string Specifikation = "";
                public string Belopp = "";
            }

            private static DataTable overrideTable;

            public long FormNo;
            public long MultNo;
            public long PageNo;
            public long FieldNo;
            public string Rubrik = "";
            public string Summa = "";
            public string Anteckningar = "";
            public string Formel = "";
            public string RadioButtonStatus = "";
            public List<BerakningshjalpObject_Row> BeloppRowList = new List<BerakningshjalpObject_Row>();

            public BerakningshjalpObject(long formNo, long multNo, long pageNo, long fieldNo)
            {
                FormNo = formNo;
                MultNo = multNo;
                PageNo = pageNo;
                FieldNo = fieldNo;
            }

            /// <summary>
            /// Makes the calls below work on the given table instead of the program's one, until
            /// null is given.
            /// </summary>
            public static void OverrideDataTable(DataTable table)
            {
                overrideTable = table;
            }

            /// <summary>
            /// The table the notes are kept in.
            /// </summary>
            public static DataTable GetDataTable()
            {
                if (overrideTable != null)
                {
                    return overrideTable;
                }
                if (MainCore.Instance == null || MainCore.Instance.TableModel == null)
                {
                    return null;
                }
                return MainCore.Instance.TableModel.GetTable(TableName);
            }

            private static bool IsOf(DataRow row, long formNo, long multNo, long pageNo, long fieldNo)
            {
                return row["FormNo"].ToString() == formNo.ToString() && row["MultNo"].ToString() == multNo.ToString()
                    && row["PageNo"].ToString() == pageNo.ToString() && row["FieldNo"].ToString() == fieldNo.ToString();
            }

            public static bool BerakningshjalpExist(long formNo, long multNo, long pageNo, long fieldNo)
            {
                DataTable table = GetDataTable();
                if (table == null)
                {
                    return false;
                }
                foreach (DataRow row in table.Rows)
                {
                    if (IsOf(row, formNo, multNo, pageNo, fieldNo))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// The note of the field from the table (null: the table in use), or null when the
            /// field has none.
            /// </summary>
            public static BerakningshjalpObject GetBerakningshjalp(long formNo, long multNo, long pageNo, long fieldNo, DataTable table = null)
            {
                if (table == null)
                {
                    table = GetDataTable();
                }
                if (table == null)
                {
                    return null;
                }
                BerakningshjalpObject note = null;
                foreach (DataRow row in table.Rows)
                {
                    if (!IsOf(row, formNo, multNo, pageNo, fieldNo))
                    {
                        continue;
                    }
                    if (note == null)
                    {
                        note = new BerakningshjalpObject(formNo, multNo, pageNo, fieldNo);
                        note.Rubrik = row["Rubrik"].ToString();
                        note.Summa = row["Summa"].ToString();
                        note.Anteckningar = row["Anteckningar"].ToString();
                        note.Formel = row["Formel"].ToString();
                        note.RadioButtonStatus = row["RadioButtonStatus"].ToString();
                    }
                    if (row["Typ"].ToString() == TypeRow)
                    {
                        BerakningshjalpObject_Row noteRow = new BerakningshjalpObject_Row();
                        noteRow.Specifikation = row["Specifikation"].ToString();
                        noteRow.Belopp = row["Belopp"].ToString();
                        note.BeloppRowList.Add(noteRow);
                    }
                }
                return note;
            }

            /// <summary>
            /// Writes the note to the table (null: the table in use), in place of the field's
            /// earlier note.
            /// </summary>
            public static void SaveBerakningshjalp(BerakningshjalpObject note, DataTable table)
            {
                if (table == null)
                {
                    table = GetDataTable();
                }
                if (table == null || note == null)
                {
                    return;
                }
                Remove(table, note.FormNo, note.MultNo, note.PageNo, note.FieldNo);
                if (note.BeloppRowList.Count == 0)
                {
                    AddRow(table, note, TypeHeading, null);
                }
                foreach (BerakningshjalpObject_Row noteRow in note.BeloppRowList)
                {
                    AddRow(table, note, TypeRow, noteRow);
                }
                MainCore.IsDirty = true;
            }

            private static void AddRow(DataTable table, BerakningshjalpObject note, string type, BerakningshjalpObject_Row noteRow)
            {
                DataRow row = table.NewRow();
                row["Typ"] = type;
                row["FormNo"] = note.FormNo.ToString();
                row["MultNo"] = note.MultNo.ToString();
                row["PageNo"] = note.PageNo.ToString();
                row["FieldNo"] = note.FieldNo.ToString();
                row["Rubrik"] = note.Rubrik ?? "";
                row["Specifikation"] = noteRow != null ? noteRow.Specifikation ?? "" : "";
                row["Belopp"] = noteRow != null ? noteRow.Belopp ?? "" : "";
                row["Summa"] = note.Summa ?? "";
                row["Anteckningar"] = note.Anteckningar ?? "";
                row["Formel"] = note.Formel ?? "";
                row["RadioButtonStatus"] = note.RadioButtonStatus ?? "";
                table.Rows.Add(row);
            }

            private static void Remove(DataTable table, long formNo, long multNo, long pageNo, long fieldNo)
            {
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    if (IsOf(table.Rows[i], formNo, multNo, pageNo, fieldNo))
                    {
                        table.Rows.RemoveAt(i);
                    }
                }
            }

            public static void RemoveBerakningshjalp(BerakningshjalpObject note)
            {
                DataTable table = GetDataTable();
                if (table != null && note != null)
                {
                    Remove(table, note.FormNo, note.MultNo, note.PageNo, note.FieldNo);
                }
            }

            /// <summary>
            /// Removes every note of the form instance.
            /// </summary>
            public static void RemoveBerakningshjalp(Form form)
            {
                DataTable table = GetDataTable();
                if (table == null || form == null)
                {
                    return;
                }
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                {
                    DataRow row = table.Rows[i];
                    if (row["FormNo"].ToString() == form.FormNo.ToString() && row["MultNo"].ToString() == form.MultNo.ToString())
                    {
                        table.Rows.RemoveAt(i);
                    }
                }
            }

            /// <summary>
            /// Moves the notes of a page of the form instance from one field to another, as when
            /// a newer version of the form has the field elsewhere.
            /// </summary>
            public static void MoveBerakningshjalp(long formNo, long multNo, long pageNo, long fieldNoFrom, long fieldNoTo)
            {
                DataTable table = GetDataTable();
                if (table == null)
                {
                    return;
                }
                foreach (DataRow row in table.Rows)
                {
                    if (IsOf(row, formNo, multNo, pageNo, fieldNoFrom))
                    {
                        row["FieldNo"] = fieldNoTo.ToString();
                    }
                }
            }
        }
    }
}
