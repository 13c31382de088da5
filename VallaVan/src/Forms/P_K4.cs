using System;
using System.Data;
using CommonWinSkattFunctions;
using CoreCommonTypes;
using WinSkattMainClass;

namespace Forms
{
    public class P_K4_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// Section A (listed shares) holds nine rows of seven fields from 225000008: antal,
        /// beteckning, försäljningspris, omkostnadsbelopp, vinst, förlust and the date box. The
        /// cost is the row's fourth field, the one form 2198 (genomsnittligt omkostnadsbelopp)
        /// fills and its removal clears.
        /// </summary>
        public const long SectionAFirstRow = 225000008;
        public const int SectionARows = 9;
        public const int RowFields = 7;

        public P_K4_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override void MakeK4FromTransactions()
        {
            FillSectionA(this, WinSkattMain.MakeK4Table());
        }

        /// <summary>
        /// Replaces the rows of section A with the sales of type A in k4Rows (as MakeK4Table
        /// builds them), in their order, up to the nine rows of the section. The gain or loss of
        /// each row is its sale price less its cost, split as on the K4 dialog.
        /// </summary>
        public static void FillSectionA(WinSkattFormWorksheet page, DataTable k4Rows)
        {
            for (long controlNo = SectionAFirstRow; controlNo < SectionAFirstRow + SectionARows * RowFields; controlNo++)
            {
                page.SetField(controlNo, null);
            }
            long r = SectionAFirstRow;
            foreach (DataRow row in k4Rows.Rows)
            {
                if (row["Typ"].ToString() != "A")
                    continue;
                if (r >= SectionAFirstRow + SectionARows * RowFields)
                    break;
                double fpris = CTMath.Round(FormatString.StringToDouble(row["Fpris"].ToString()));
                double omk = CTMath.Round(Math.Abs(FormatString.StringToDouble(row["Omkbelopp"].ToString())));
                page.SetField(r, row["Antal"].ToString());
                page.SetField(r + 1, row["Beteckning"].ToString());
                page.SetField(r + 2, fpris);
                page.SetField(r + 3, omk);
                page.SetField(r + 4, CTMath.RoundDown(CTMath.PosValue(fpris - omk)));
                page.SetField(r + 5, CTMath.RoundDown(CTMath.AbsNegValue(fpris - omk)));
                page.SetField(r + 6, row["Datum"].ToString());
                r += RowFields;
            }
        }
    }

    public class P_K4_2 : WinSkattFormWorksheet
    {
        public P_K4_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override void MakeK4FromTransactions()
        {
            P_K4_1.FillSectionA(this, WinSkattMain.MakeK4Table());
        }
    }
}
