using System;
using System.Collections;
using System.Linq;

namespace CoreImportExport.SIE
{
    /// <summary>
    /// What a SIE (or SRU) file holds once parsed, and the layout that binds SRU codes to the
    /// fields of a form. The layout (sruArray) holds one line a field, "SRUKOD&lt;code&gt;=&lt;field&gt;",
    /// optionally followed by ":" and flags such as SIEONLY, and ending in ";". A field with a
    /// leading "-" takes the amount with its sign turned.
    /// </summary>
    public class SieImport
    {
        public string personNo = "";
        public string name = "";
        /// <summary>
        /// The accounting year as "yyyyMMdd-yyyyMMdd".
        /// </summary>
        public string year = "";
        /// <summary>
        /// The year before, from #RAR -1, in the same form.
        /// </summary>
        public string lastYear = "";
        /// <summary>
        /// The address lines of #ADRESS: street, postal code and town, telephone.
        /// </summary>
        public string street = "";
        public string zipCode = "";
        public string city = "";
        public string telephoneNo = "";
        public bool doRound;

        public ArrayList kontoList = new ArrayList();
        public ArrayList dataList;
        public ArrayList sruArray;

        public string formNo = "";
        public long multNo;

        /// <summary>
        /// Splits a layout line into its SRU code and its field text (sign kept, flags and ";"
        /// cut off). False for a line that binds no SRU code.
        /// </summary>
        public static bool ParseLayoutLine(string line, out long sruNo, out string field)
        {
            sruNo = 0;
            field = "";
            if (line == null)
            {
                return false;
            }
            int codeStart = line.IndexOf("SRUKOD");
            int equals = line.IndexOf('=');
            if (codeStart < 0 || equals < codeStart)
            {
                return false;
            }
            codeStart += "SRUKOD".Length;
            if (!long.TryParse(line.Substring(codeStart, equals - codeStart).Trim(), out sruNo))
            {
                return false;
            }
            field = line.Substring(equals + 1);
            if (field.Contains(":"))
            {
                field = field.Substring(0, field.IndexOf(':'));
            }
            field = field.Replace(";", "").Trim();
            return true;
        }

        /// <summary>
        /// The control number that the layout binds to the SRU code, negative when the amount
        /// takes the opposite sign; 0 when the code has no field.
        /// </summary>
        public long SruNoToConrolNo(long sruNo)
        {
            for (int i = 0; sruArray != null && i < sruArray.Count; i++)
            {
                long lineSruNo;
                string field;
                long controlNo;
                if (ParseLayoutLine(sruArray[i].ToString(), out lineSruNo, out field) && lineSruNo == sruNo && long.TryParse(field, out controlNo))
                {
                    return controlNo;
                }
            }
            return 0;
        }

        /// <summary>
        /// The SRU code that the layout binds to the control number, whatever its sign; 0 when
        /// none does. Lines for SIE import only are passed over.
        /// </summary>
        public long ControlNoToSruNo(string controlNo)
        {
            long wanted;
            if (!long.TryParse(controlNo, out wanted))
            {
                return 0;
            }
            wanted = Math.Abs(wanted);
            for (int i = 0; sruArray != null && i < sruArray.Count; i++)
            {
                string line = sruArray[i].ToString();
                long lineSruNo;
                string field;
                long lineControlNo;
                if (!line.Contains("SIEONLY") && ParseLayoutLine(line, out lineSruNo, out field) && long.TryParse(field, out lineControlNo) && Math.Abs(lineControlNo) == wanted)
                {
                    return lineSruNo;
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds a value for the field to dataList, for the current copy (multNo).
        /// </summary>
        public void CreateControlNoSRU(string controlNo, double value, string text)
        {
            if (dataList == null)
            {
                dataList = new ArrayList();
            }
            dataList.Add(new DataSRU(controlNo, multNo, value, text));
        }

        /// <summary>
        /// Sums the closing amounts of the accounts per SRU code and binds each sum through the
        /// layout to its field: one Data a field that some account reaches. A field marked with
        /// "-" gets the sum with its sign turned. True when at least one field got a value.
        /// </summary>
        public bool CreateDataList()
        {
            if (sruArray == null)
            {
                return false;
            }
            dataList = new ArrayList();
            for (int i = 0; i < sruArray.Count; i++)
            {
                long sruNo;
                string field;
                long controlNo;
                if (!ParseLayoutLine(sruArray[i].ToString(), out sruNo, out field) || !long.TryParse(field, out controlNo) || controlNo == 0)
                {
                    continue;
                }
                bool found = false;
                double sum = 0;
                for (int k = 0; k < kontoList.Count; k++)
                {
                    Konto konto = (Konto)kontoList[k];
                    if (konto.sruNo1 == sruNo)
                    {
                        sum += konto.UB;
                        found = true;
                    }
                }
                if (!found)
                {
                    continue;
                }
                if (controlNo < 0)
                {
                    sum = -sum;
                    controlNo = -controlNo;
                }
                if (doRound)
                {
                    sum = Math.Round(sum, MidpointRounding.AwayFromZero);
                }
                dataList.Add(new Data(controlNo, sum));
            }
            return dataList.Count != 0;
        }

        /// <summary>
        /// The account with the number, added to kontoList when it is new.
        /// </summary>
        public Konto GetKonto(long kontoNo)
        {
            for (int i = 0; i < kontoList.Count; i++)
            {
                Konto konto = (Konto)kontoList[i];
                if (konto.kontoNo == kontoNo)
                {
                    return konto;
                }
            }
            Konto added = new Konto(kontoNo);
            kontoList.Add(added);
            return added;
        }
    }

    /// <summary>
    /// A SIE import read account by account: the accounts stay in kontoList in account order.
    /// </summary>
    public class SieKontoImport : SieImport
    {
        /// <summary>
        /// Orders kontoList by account number.
        /// </summary>
        public void SortKontoList()
        {
            kontoList = new ArrayList(kontoList.Cast<Konto>().OrderBy(konto => konto.kontoNo).ToList());
        }
    }
}
