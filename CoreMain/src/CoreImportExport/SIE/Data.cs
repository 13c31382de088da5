namespace CoreImportExport.SIE
{
    /// <summary>
    /// An amount of a SIE import bound for one field, named by its control number.
    /// </summary>
    public class Data
    {
        public long controlNo;
        public double value;

        public Data(long aControlNo, double aValue)
        {
            controlNo = aControlNo;
            value = aValue;
        }
    }

    /// <summary>
    /// A value read from or bound for an SRU file: the field (a control number, or an address
    /// such as "P_N3A_2_19", where a leading "-" turns the sign), the copy of the form, the number
    /// and the value as written.
    /// </summary>
    public class DataSRU
    {
        public string controlNo;
        public long multNo;
        public double value;
        public string text;

        public DataSRU(string aControlNo, long aMultNo, double aValue, string aText)
        {
            controlNo = aControlNo;
            multNo = aMultNo;
            value = aValue;
            text = aText ?? "";
        }
    }
}
