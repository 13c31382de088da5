using System;
using System.Collections.Generic;
using CoreTableModel;

namespace WinSkattFaab
{
    /// <summary>
    /// One closely held company (FÅAB) of the return: the owner's share purchase, the manual start
    /// values, the bases for the dividend calculation and the company's own tables. The forms of
    /// the company (772, 774, 775 ...) share its MultNo.
    /// </summary>
    [Serializable]
    public class ForetagFAAB
    {
        public string Namn = "";
        public string OrgNr = "";
        public string KopDatumAktier = "";
        public string KopArAntalAktier = "";
        public string KopArAntalAktierTotalt = "";
        public string Anskaffningskostnad = "";
        public bool ManuellIngang = false;
        public string ManuellIngangInkomstAr = "";
        public string ManuellIngangDittAntalAktier = "";
        public string ManuellIngangTotaltAntalAktier = "";
        public string ManuellIngangOmkostnadsbelopp = "";
        public string ManuellIngangUtdelningsutrymme = "";
        public string ManuellIngangSkillnadsbelopp = "";
        public string Substansunderlag = "";
        public string AlternativtFVarde = "";
        public string KapUnderlagForeKorr = "";
        public bool IsActiveftg = false;
        public long MultNo = 0;
        /// <summary>
        /// The rule the dividend allowance is computed by: "F" (simplification rule) or "H" (main
        /// rule).
        /// </summary>
        public string Regel = "";

        public TableModel TableModel = new TableModel();

        /// <summary>
        /// Index of the table list in the save list; the file conversion reads the tables there.
        /// </summary>
        private const int TableIndex = 21;

        public ForetagFAAB()
        {
            CreateTables(TableModel);
        }

        private static void CreateTables(TableModel tableModel)
        {
            tableModel.CreateTable("FaabForandring",
                new string[] { "Rad", "Handelse", "Datum", "Antal", "Kommentar", "Belopp", "Utdelning", "Ordning", "AntalIBolaget", "SparUtd" },
                new object[] { typeof(Int32), typeof(String), typeof(String), typeof(Int32), typeof(String), typeof(Double), typeof(Double), typeof(Int32), typeof(Double), typeof(Double) });
            tableModel.CreateTable("FaabUttagenUtdelning",
                new string[] { "Rad", "Inkomstar", "Datum", "Belopp", "Ordning" },
                new object[] { typeof(Int32), typeof(String), typeof(String), typeof(Double), typeof(Int32) });
            tableModel.CreateTable("FaabBesk93",
                new string[] { "Rad", "Inkomstar", "Underlag", "Korrigering", "Varde1", "Varde2", "Varde3" },
                new object[] { typeof(Int32), typeof(String), typeof(Double), typeof(Double), typeof(Double), typeof(Double), typeof(Double) });
            string[] names = new string[28];
            object[] types = new object[28];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "Kolumn" + i;
                types[i] = typeof(Double);
            }
            names[0] = "Rad";
            names[1] = "Inkomstar";
            types[1] = typeof(String);
            names[14] = "AnvandEjSchablon";
            types[14] = typeof(String);
            types[25] = typeof(String);
            tableModel.CreateTable("FaabUtdelningsBerakning", names, types);
        }

        public List<object> GetAsSaveList()
        {
            List<object> saveList = new List<object>
            {
                "~<~", Namn, OrgNr, KopDatumAktier, KopArAntalAktier, KopArAntalAktierTotalt, Anskaffningskostnad,
                ManuellIngang, ManuellIngangInkomstAr, ManuellIngangDittAntalAktier, ManuellIngangTotaltAntalAktier,
                ManuellIngangOmkostnadsbelopp, ManuellIngangUtdelningsutrymme, ManuellIngangSkillnadsbelopp,
                Substansunderlag, AlternativtFVarde, KapUnderlagForeKorr, IsActiveftg, MultNo, Regel, "~tables~"
            };
            saveList.Add(TableModel.GetAsSaveList());
            saveList.Add("~>~");
            return saveList;
        }

        public void FromSaveList(List<object> saveList)
        {
            int i = 1;
            Namn = Convert.ToString(saveList[i++]);
            OrgNr = Convert.ToString(saveList[i++]);
            KopDatumAktier = Convert.ToString(saveList[i++]);
            KopArAntalAktier = Convert.ToString(saveList[i++]);
            KopArAntalAktierTotalt = Convert.ToString(saveList[i++]);
            Anskaffningskostnad = Convert.ToString(saveList[i++]);
            ManuellIngang = Convert.ToBoolean(saveList[i++]);
            ManuellIngangInkomstAr = Convert.ToString(saveList[i++]);
            ManuellIngangDittAntalAktier = Convert.ToString(saveList[i++]);
            ManuellIngangTotaltAntalAktier = Convert.ToString(saveList[i++]);
            ManuellIngangOmkostnadsbelopp = Convert.ToString(saveList[i++]);
            ManuellIngangUtdelningsutrymme = Convert.ToString(saveList[i++]);
            ManuellIngangSkillnadsbelopp = Convert.ToString(saveList[i++]);
            Substansunderlag = Convert.ToString(saveList[i++]);
            AlternativtFVarde = Convert.ToString(saveList[i++]);
            KapUnderlagForeKorr = Convert.ToString(saveList[i++]);
            IsActiveftg = Convert.ToBoolean(saveList[i++]);
            MultNo = Convert.ToInt64(saveList[i++]);
            Regel = Convert.ToString(saveList[i++]);
            TableModel = new TableModel();
            TableModel.FromSaveList(saveList[TableIndex] as List<object>);
        }
    }
}
