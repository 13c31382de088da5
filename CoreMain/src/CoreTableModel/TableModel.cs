/*
 * Keeps a set of named DataTables in one list and finds them by name with linear scans, where the
 * first match wins. Tables are created or reused through CreateTable, then looked up, cleared,
 * replaced, searched for a string or long value, or stripped of blank rows. GetAsSaveList flattens
 * every table into a marker-delimited list of strings. FromSaveList rebuilds the model from nested
 * lists through CreateTable. It clears the list first so that old tables are not reused. Column
 * helpers convert between a column name and its index, using -1 and "NULL" for a missing column.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace CoreTableModel
{
	// ---------------------------------------------------
	[Serializable]
    public class TableModel
    {
        [XmlElement]
        private ArrayList _tableList; // list of tables

        // --------------------------------------------------
        public TableModel()
        {
            _tableList = new ArrayList();
        }
        // --------------------------------------------------
        /// <summary>
        /// Creates a table in the model with the specified name. If a table
        /// already exists with the specified name, the existing table is returned
        /// </summary>
        public DataTable CreateTable(string name, string[] columnName,
                    object[] columnType)
        {
            // An existing table is returned as it is, even if its columns differ from the ones
            // requested.
            DataTable dataTable = GetTable(name);

            if (dataTable != null) // if the datatable exists in the model, return it
            {
                return dataTable;
            }
            else
            {
                dataTable = new DataTable(name);
                dataTable.RemotingFormat = SerializationFormat.Binary;

                // columnType must hold at least columnName.Length entries, and each must be a
                // System.Type, or the cast fails.
                for (int i = 0; i < columnName.Length; i++)
                {
                    dataTable.Columns.Add(columnName[i], (Type)columnType[i]);
                }
                // Commits the empty schema so the new table starts with no pending changes.
                dataTable.AcceptChanges();
                _tableList.Add(dataTable);

                return dataTable;
            }
        }
        // --------------------------------------------------
        public void ResetTables(ArrayList tableList)
        {
            DataTable dTable = null;

            // An empty name list means clear every table. Otherwise only the named tables are
            // cleared, and each name must belong to a table in the model.
            if (tableList.Count > 0)
            {
                foreach (string tableName in tableList)
                {
                    dTable = GetTable(tableName);
                    dTable.Clear();
                }
            }
            else
            {
                foreach (DataTable dTableOne in _tableList)
                {
                    dTableOne.Clear();
                }
            }
        }
        // --------------------------------------------------
        public void RemoveTable(DataTable table)
        {
            for (int i = 0; i < _tableList.Count; i++)
            {
                // Matches by reference, not by name, and removes only the first occurrence.
                if (table == _tableList[i])
                {
                    _tableList.RemoveAt(i);
                    return;
                }
            }
        }
        // --------------------------------------------------
        public DataTable GetTable(string tableName)
        {
            for (int i = 0; i < _tableList.Count; i++)
            {
                if (tableName == _tableList[i].ToString())
                {
                    return _tableList[i] as DataTable;
                }
            }
            // Callers get null for an unknown name and must check for it.
            return null;
        }
        // --------------------------------------------------
        public int GetTableNoOfRows(string tableName)
        {
            for (int i = 0; i < _tableList.Count; i++)
            {
                if (tableName == _tableList[i].ToString())
                {
                    DataTable d = _tableList[i] as DataTable;
                    return d.Rows.Count;
                }
            }
            // An unknown name and an empty table both give 0.
            return 0;
        }
        // --------------------------------------------------
        public void SetTable(string tableName, DataTable table)
        {
            // The loop does not stop at the first match, so every entry with this name is
            // replaced. Nothing is added if the name is absent, and the new table's own name is
            // not checked.
            for (int i = 0; i < _tableList.Count; i++)
            {
                if (tableName == _tableList[i].ToString())
                {
                    _tableList[i] = table;
                }
            }
        }
        // --------------------------------------------------
        public static int GetColumnIndex(string columnName, DataTable dataTable)
        {
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                if (dataTable.Columns[i].ColumnName == columnName)
                {
                    return i;
                }
            }
            // -1 signals a missing column; GetColumnName turns it back into "NULL".
            return -1;
        }
        // --------------------------------------------------
        public static string GetColumnName(int columnIndex, DataTable dataTable)
        {
            // Any negative index, such as -1 from GetColumnIndex, yields the text "NULL". An index
            // past the last column throws from the Columns indexer.
            if (columnIndex < 0)
            {
                return "NULL";
            }
            else
            {
                return dataTable.Columns[columnIndex].ColumnName;
            }
        }
        // --------------------------------------------------
        public ArrayList TableList
        {
            get
            {
                return _tableList;
            }
            set
            {
                // Replaces the whole list, so tables held only by the old list drop out of the
                // model.
                _tableList = value;
            }
        }
        // --------------------------------------------------
        public bool ExistString(string tableName, int columnNo, string s, ref int rowNo)
        {
            DataTable d = null;
            DataRow r;
            String st;
            bool exist = false;
            // rowNo is 0 both when nothing is found and when row 0 matches, so only the return
            // value tells these cases apart.
            rowNo = 0;

            // An empty search string always returns false without scanning.
            if (s != "")
            {
                for (int i = 0; i < _tableList.Count; i++)
                {
                    if (tableName == _tableList[i].ToString())
                    {
                        d = _tableList[i] as DataTable;
                        for (int j = 0; j < d.Rows.Count; j++)
                        {
                            r = d.Rows[j];
                            // The column must hold strings; a DBNull or other type makes this cast
                            // throw.
                            st = (string)r[columnNo];
                            if (st == s)
                            {
                                rowNo = j;
                                return true;
                            }
                        }
                    }
                }
            }
            return exist;
        }
        // --------------------------------------------------
        public bool ExistLong(string tableName, int columnNo, long s)
        {
            DataTable d = null;
            DataRow r;
            long i;
            bool exist = false;

            for (int k = 0; k < _tableList.Count; k++)
            {
                if (tableName == _tableList[k].ToString())
                {
                    d = _tableList[k] as DataTable;
                    for (int j = 0; j < d.Rows.Count; j++)
                    {
                        r = d.Rows[j];
                        // Unboxing needs the cell to hold an Int64 exactly. An Int32 or DBNull
                        // cell throws InvalidCastException.
                        i = (long)r[columnNo];
                        if (i == s)
                        {
                            return true;
                        }
                    }
                }
            }
            return exist;
        }
        // --------------------------------------------------
        /// <returns>true if successful, false if not</returns>
        public bool CopyTable(DataTable fromTable, DataTable toTable)
        {
            bool ok = false;
            // Returns false and leaves toTable untouched if either table is null.
            if (fromTable != null && toTable != null)
            {
                // Reset drops toTable's columns as well as its rows, so Merge then brings in
                // fromTable's schema and data. AcceptChanges marks the copied rows as unchanged.
                toTable.Reset();
                toTable.Merge(fromTable);
                toTable.AcceptChanges();
                return ok = true;
            }
            return ok;
        }

        // --------------------------------------------------
        public void TrimTable(DataTable table, List<Int32> ignoreList)
        {
            DataTable dataTable = table;

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow row = dataTable.Rows[i];
                bool toDelete = true;

                for (int j = 0; j < row.ItemArray.Length; j++)
                {
                    // Columns listed in ignoreList, or none when it is null, do not count as
                    // content. For example, with ignoreList {0}, the row ("x", DBNull) has no
                    // content in column 1 and is deleted.
                    if (ignoreList == null || ignoreList.Contains(j) == false)
                    {
                        if (row[j] != DBNull.Value && row[j].ToString() != "")
                        {
                            toDelete = false;
                            break;
                        }
                    }
                }

                if (toDelete)
                {
                    // RemoveAt removes the row at once and shifts later rows down. i-- re-checks
                    // the same index so the next row is not skipped.
                    dataTable.Rows.RemoveAt(i);
                    i--;
                }
            }
        }

        // --------------------------------------------------
        public void TrimAllTables()
        {
            for (int i = 0; i < TableList.Count; i++)
            {
                DataTable dataTable = (DataTable)TableList[i];
                // A null ignore list means every column counts, so only rows that are entirely
                // DBNull or "" are removed.
                TrimTable(dataTable, null);
            }
        }
        // --------------------------------------------------
        public List<Object> GetAsSaveList()
        {
            List<Object> saveList = new List<object>();
            // Layout: an outer "~<~", then per table "~<~", the name, a column block and a row
            // block, then "~>~", and a closing "~>~". Every block is wrapped in "~<~" … "~>~".
            saveList.Add("~<~");

            for (int i = 0; i < TableList.Count; i++)
            {
                DataTable lastTable = TableList[i] as DataTable;

                saveList.Add("~<~");
                saveList.Add(lastTable.TableName); // table name first

                saveList.Add("~<~"); //start col list
                for (int j = 0; j < lastTable.Columns.Count; j++)
                {
                    DataColumn lastColumn = lastTable.Columns[j];
                    saveList.Add("~<~");
                    saveList.Add(lastColumn.ColumnName);
                    // Stores the full type name, such as "System.String", which FromSaveList
                    // resolves with Type.GetType.
                    saveList.Add(lastColumn.DataType.ToString());
                    saveList.Add("~>~");
                }
                saveList.Add("~>~"); // end the column list

                saveList.Add("~<~"); // start the rows
                for (int j = 0; j < lastTable.Rows.Count; j++)
                {
                    DataRow lastRow = lastTable.Rows[j];

                    saveList.Add("~<~");
                    for (int k = 0; k < lastRow.ItemArray.Length; k++)
                    {
                        // Every cell is stored as text. DBNull becomes "", so a null and an empty
                        // string are saved the same way.
                        String nextItem = lastRow.ItemArray[k].ToString();
                        saveList.Add(nextItem);
                    }
                    saveList.Add("~>~");
                }
                saveList.Add("~>~"); // end the row list

                saveList.Add("~>~");
            }

            saveList.Add("~>~");
            return saveList;
        }

        // --------------------------------------------------
        public void FromSaveList(List<Object> saveList)
        {
            // Clearing first makes CreateTable build fresh tables instead of returning stale ones.
            // If two entries share a name, the second entry's rows are added to the first table.
            TableList.Clear();

            for (int i = 0; i < saveList.Count; i++)
            {
                // Expects nested lists, not the flat marker list that GetAsSaveList produces. Each
                // element is [name, columns, rows], each column is [name, typeName], and each row
                // is a list of cell texts in column order.
                List<Object> tableOfTableList = (List<Object>)saveList[i];

                String tableName = (String)tableOfTableList[0];
                List<Object> listOfCols = (List<Object>)tableOfTableList[1];
                List<Object> listOfRows = (List<Object>)tableOfTableList[2];

                // set up table columns for creation
                List<String> nameOfColList = new List<string>();
                List<Object> typeOfColList = new List<Object>();
                for (int cols = 0; cols < listOfCols.Count; cols++)
                {
                    List<Object> col = listOfCols[cols] as List<Object>;
                    nameOfColList.Add((String)col[0]);
                    typeOfColList.Add(Type.GetType((String)col[1]));
                }

                // create the table
                DataTable newTable = CreateTable(tableName,
                                  nameOfColList.ToArray(), typeOfColList.ToArray());

                // add the rows
                for (int j = 0; j < listOfRows.Count; j++)
                {
                    List<Object> theRow = listOfRows[j] as List<Object>;

                    DataRow newRow = newTable.NewRow();

                    // A row list longer than the column list makes typeOfColList and the row
                    // indexer go out of range.
                    for (int theColumn = 0; theColumn < theRow.Count; theColumn++)
                    {
                        String theItem = theRow[theColumn].ToString();

                        Type dataType = null;
                        dataType = typeOfColList[theColumn] as Type;


                        if (dataType == typeof(string))
                        {
                            newRow[theColumn] = theItem;
                        }
                        else if (dataType == typeof(double))
                        {
                            // An empty string leaves the cell at its default, which is normally
                            // DBNull. So a null double saved as "" comes back as null, while a
                            // string column gets "" back.
                            if (theItem != "")
                            {
                                newRow[theColumn] = Double.Parse(theItem);
                            }
                        }
                        else if (dataType == typeof(bool))
                        {
                            if (theItem != "")
                            {
                                newRow[theColumn] = Boolean.Parse(theItem);
                            }
                        }
                        else if (dataType == typeof(Int32))
                        {
                            if (theItem != "")
                            {
                                newRow[theColumn] = Int32.Parse(theItem);
                            }
                        }
                        else
                        {
                            // Only string, double, bool and Int32 columns can be loaded. For other
                            // types this throws, and the table already created stays in the list
                            // without its rows.
                            throw new NotSupportedException();
                        }
                    }

                    // Rows are added without AcceptChanges, so loaded rows remain in the Added
                    // state.
                    newTable.Rows.Add(newRow);
                }

                nameOfColList.Clear();
                typeOfColList.Clear();
            }
        }
    }
}
