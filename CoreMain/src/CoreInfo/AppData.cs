using System;
using System.Collections.Generic;
using System.Globalization;
using CoreFileSerializer;

namespace CoreInfo
{
    /// <summary>
    /// The program's data about one return: accounting year, case officer, status and dates, and
    /// the state of the context panel buttons of each form. Saved third in a return file, as
    /// "_name=value" lines between block signs. A program derives from it to add its own data.
    /// </summary>
    public class AppData
    {
        /// <summary>
        /// One accounting year of a group of companies.
        /// </summary>
        public class Rakenskapsar
        {
        }

        private const string ContextButtonKey = "_contextButtonStatus";
        private const string ContextPopupButtonKey = "_contextPopupButtonStatus";

        /// <summary>
        /// Checked context panel buttons: form, multiple and button name.
        /// </summary>
        private readonly List<string[]> contextButtons = new List<string[]>();

        /// <summary>
        /// Checked items of the context panel's popup buttons: form, multiple, button name and
        /// item number.
        /// </summary>
        private readonly List<string[]> contextPopupButtons = new List<string[]>();

        /// <summary>
        /// The accounting year, "yyyyMMdd-yyyyMMdd".
        /// </summary>
        public string RakenAr { get; set; } = "";
        /// <summary>
        /// The previous accounting year, "yyyyMMdd-yyyyMMdd".
        /// </summary>
        public string FRakenAr { get; set; } = "";
        public string Status { get; set; } = "";
        public string Handlaggare { get; set; } = "";
        public string HandlaggareNamn { get; set; } = "";
        public string DatumPoborjad { get; set; } = "";
        public string DatumFardig { get; set; } = "";
        public string DatumTillSKM { get; set; } = "";
        public string OrgNummer { get; set; } = "";
        public string ForetagsNamn { get; set; } = "";
        public string FilNamn { get; set; } = "";
        /// <summary>
        /// The worksheet last shown, "formNo-multNo".
        /// </summary>
        public string LastWorksheet { get; set; } = "";
        public string ExternalId { get; set; } = "";
        /// <summary>
        /// The return is not noted in the client register.
        /// </summary>
        public bool NotWK { get; set; } = false;
        /// <summary>
        /// The licence dialog of the closely held company forms is shown while this is set.
        /// </summary>
        public bool ShowFaab { get; set; } = true;
        public List<Rakenskapsar> RakenArList { get; set; } = new List<Rakenskapsar>();

        /// <summary>
        /// Marks a context panel button as set: { formNo, multNo, name, isChecked }. An unchecked
        /// button is removed.
        /// </summary>
        public object[] AddContextButtonStatus
        {
            set
            {
                string[] key = Key(value[0], value[1], value[2]);
                RemoveAll(contextButtons, key);
                if (Convert.ToBoolean(value[3]))
                {
                    contextButtons.Add(key);
                }
            }
        }

        /// <summary>
        /// Marks an item of a context panel popup button: { formNo, multNo, name, index,
        /// isChecked }. An unchecked item is removed.
        /// </summary>
        public object[] AddContextPopupButtonStatus
        {
            set
            {
                string[] key = Key(value[0], value[1], value[2], value[3]);
                RemoveAll(contextPopupButtons, key);
                if (Convert.ToBoolean(value[4]))
                {
                    contextPopupButtons.Add(key);
                }
            }
        }

        public bool GetContextButtonStatus(long formNo, long multNo, string name)
        {
            return IndexOf(contextButtons, Key(formNo, multNo, name)) >= 0;
        }

        /// <summary>
        /// Removes the button's mark; an empty name removes the marks of every button of the form.
        /// </summary>
        public void RemoveContextButtonStatus(long formNo, long multNo, string name)
        {
            string[] key = name == "" ? Key(formNo, multNo) : Key(formNo, multNo, name);
            RemoveAll(contextButtons, key);
        }

        public bool GetContextPopupButtonStatus(long formNo, long multNo, string name, long index)
        {
            return IndexOf(contextPopupButtons, Key(formNo, multNo, name, index)) >= 0;
        }

        /// <summary>
        /// Removes the marks of every popup item of the form.
        /// </summary>
        public void RemoveContextPopupButtonStatus(long formNo, long multNo)
        {
            RemoveAll(contextPopupButtons, Key(formNo, multNo));
        }

        public void RemoveContextPopupButtonStatus(long formNo, long multNo, string name, long index)
        {
            RemoveAll(contextPopupButtons, Key(formNo, multNo, name, index));
        }

        /// <summary>
        /// Clears the data of the return.
        /// </summary>
        public virtual void ResetAppData()
        {
            RakenAr = "";
            FRakenAr = "";
            Status = "";
            Handlaggare = "";
            HandlaggareNamn = "";
            DatumPoborjad = "";
            DatumFardig = "";
            DatumTillSKM = "";
            OrgNummer = "";
            ForetagsNamn = "";
            FilNamn = "";
            LastWorksheet = "";
            ExternalId = "";
            NotWK = false;
            ShowFaab = true;
            RakenArList = new List<Rakenskapsar>();
            contextButtons.Clear();
            contextPopupButtons.Clear();
        }

        /// <summary>
        /// Sets one value read from an imported file, named by its tag ("AppData.RakenAr" ...).
        /// Unknown tags are ignored.
        /// </summary>
        public void SetAppDataFromImport(string tag, string value)
        {
            switch (tag)
            {
                case "AppData.RakenAr": RakenAr = value; break;
                case "AppData.FRakenAr": FRakenAr = value; break;
                case "AppData.Status": Status = value; break;
                case "AppData.Handlaggare": Handlaggare = value; break;
                case "AppData.HandlaggareNamn": HandlaggareNamn = value; break;
                case "AppData.DatumPoborjad": DatumPoborjad = value; break;
                case "AppData.DatumFardig": DatumFardig = value; break;
                case "AppData.DatumTillSKM": DatumTillSKM = value; break;
                case "AppData.OrgNummer": OrgNummer = value; break;
                case "AppData.ForetagsNamn": ForetagsNamn = value; break;
                case "AppData.FilNamn": FilNamn = value; break;
                case "AppData.ExternalId": ExternalId = value; break;
                case "AppData.NotWK": NotWK = FileSerializer.Constants.StringToBool(value); break;
            }
        }

        /// <summary>
        /// The save list, between block signs.
        /// </summary>
        public virtual List<object> GetAsSaveList()
        {
            List<object> list = new List<object>();
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            list.Add(BasInfo.SaveLine("_rakenAr", RakenAr));
            list.Add(BasInfo.SaveLine("_fRakenAr", FRakenAr));
            list.Add(BasInfo.SaveLine("_status", Status));
            list.Add(BasInfo.SaveLine("_handlaggare", Handlaggare));
            list.Add(BasInfo.SaveLine("_handlaggareNamn", HandlaggareNamn));
            list.Add(BasInfo.SaveLine("_datumPoborjad", DatumPoborjad));
            list.Add(BasInfo.SaveLine("_datumFardig", DatumFardig));
            list.Add(BasInfo.SaveLine("_datumTillSKM", DatumTillSKM));
            list.Add(BasInfo.SaveLine("_orgNummer", OrgNummer));
            list.Add(BasInfo.SaveLine("_foretagsNamn", ForetagsNamn));
            list.Add(BasInfo.SaveLine("_filNamn", FilNamn));
            list.Add(BasInfo.SaveLine("_lastWorksheet", LastWorksheet));
            list.Add(BasInfo.SaveLine("_externalId", ExternalId));
            list.Add(BasInfo.SaveLine("_notWK", FileSerializer.Constants.BoolToString(NotWK)));
            list.Add(BasInfo.SaveLine("_showFaab", FileSerializer.Constants.BoolToString(ShowFaab)));
            foreach (string[] key in contextButtons)
            {
                list.Add(BasInfo.SaveLine(ContextButtonKey, string.Join(";", key)));
            }
            foreach (string[] key in contextPopupButtons)
            {
                list.Add(BasInfo.SaveLine(ContextPopupButtonKey, string.Join(";", key)));
            }
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            return list;
        }

        /// <summary>
        /// Takes the values found in the list; a value the list does not hold keeps what it has.
        /// </summary>
        public virtual void FromSaveList(List<object> saveList)
        {
            RakenAr = BasInfo.LoadValue("_rakenAr", saveList, RakenAr);
            FRakenAr = BasInfo.LoadValue("_fRakenAr", saveList, FRakenAr);
            Status = BasInfo.LoadValue("_status", saveList, Status);
            Handlaggare = BasInfo.LoadValue("_handlaggare", saveList, Handlaggare);
            HandlaggareNamn = BasInfo.LoadValue("_handlaggareNamn", saveList, HandlaggareNamn);
            DatumPoborjad = BasInfo.LoadValue("_datumPoborjad", saveList, DatumPoborjad);
            DatumFardig = BasInfo.LoadValue("_datumFardig", saveList, DatumFardig);
            DatumTillSKM = BasInfo.LoadValue("_datumTillSKM", saveList, DatumTillSKM);
            OrgNummer = BasInfo.LoadValue("_orgNummer", saveList, OrgNummer);
            ForetagsNamn = BasInfo.LoadValue("_foretagsNamn", saveList, ForetagsNamn);
            FilNamn = BasInfo.LoadValue("_filNamn", saveList, FilNamn);
            LastWorksheet = BasInfo.LoadValue("_lastWorksheet", saveList, LastWorksheet);
            ExternalId = BasInfo.LoadValue("_externalId", saveList, ExternalId);
            string notWK = BasInfo.GetValueByName("_notWK", saveList);
            if (notWK != null)
            {
                NotWK = FileSerializer.Constants.StringToBool(notWK);
            }
            string showFaab = BasInfo.GetValueByName("_showFaab", saveList);
            if (showFaab != null)
            {
                // A file may ask for the licence dialog, never pass it: the flag only clears when
                // the licence is accepted.
                ShowFaab |= FileSerializer.Constants.StringToBool(showFaab);
            }
            if (saveList == null)
            {
                return;
            }
            contextButtons.Clear();
            contextPopupButtons.Clear();
            foreach (object item in saveList)
            {
                string line = item as string;
                if (line == null)
                {
                    continue;
                }
                if (line.StartsWith(ContextButtonKey + "=", StringComparison.Ordinal))
                {
                    contextButtons.Add(line.Substring(ContextButtonKey.Length + 1).Split(';'));
                }
                else if (line.StartsWith(ContextPopupButtonKey + "=", StringComparison.Ordinal))
                {
                    contextPopupButtons.Add(line.Substring(ContextPopupButtonKey.Length + 1).Split(';'));
                }
            }
        }

        private static string[] Key(params object[] parts)
        {
            string[] key = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                key[i] = Convert.ToString(parts[i], CultureInfo.InvariantCulture);
            }
            return key;
        }

        /// <summary>
        /// The first entry that starts with all the parts of key, or -1.
        /// </summary>
        private static int IndexOf(List<string[]> entries, string[] key)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                if (StartsWith(entries[i], key))
                {
                    return i;
                }
            }
            return -1;
        }

        private static void RemoveAll(List<string[]> entries, string[] key)
        {
            entries.RemoveAll(entry => StartsWith(entry, key));
        }

        private static bool StartsWith(string[] entry, string[] key)
        {
            if (entry.Length < key.Length)
            {
                return false;
            }
            for (int i = 0; i < key.Length; i++)
            {
                if (entry[i] != key[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
