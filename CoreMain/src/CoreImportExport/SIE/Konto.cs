namespace CoreImportExport.SIE
{
    /// <summary>
    /// One account of a SIE file: its number and name (#KONTO), its SRU codes (#SRU), the opening
    /// balance (#IB) and the closing balance of the current year (#UB, or #RES for a result
    /// account).
    /// </summary>
    public class Konto
    {
        public long kontoNo;
        public string kontoName = "";
        public double IB;
        public double UB;
        public long sruNo1;
        public long sruNo2;

        public Konto(long aKontoNo)
        {
            kontoNo = aKontoNo;
        }
    }
}
