using System;
using System.Data;
using CoreCommonTypes;
using CommonWinSkattFunctions;

/// <summary>
/// Base of the two K4 dialog pages (form 226). Page 2 holds two blocks of rows, seven fields a
/// row: the sale price in the row's fourth field and the cost in its fifth give the gain in the
/// sixth and the loss in the seventh.
/// </summary>
public class P_K4DIALOG : WinSkattFormWorksheet
{
    private static readonly long[] page2RowStarts = { 226005169, 226005278 };
    private const int page2RowsPerBlock = 8;

    public P_K4DIALOG(long pageNo, long multNo) : base(pageNo, multNo)
    {
    }

    /// <summary>
    /// Works out a row's acquisition cost by the average method: the average price per share of
    /// the security named in the row (beteckning), from the securities module's transactions up
    /// to the row's date, times the number of shares sold goes to the field after the sale price.
    /// A cost that the user typed himself is kept, and a security with no purchases leaves the
    /// field as it is. Returns the average price per share, 0 when none was found.
    /// </summary>
    public double GetAverageValue(long antalControlNo, long beteckningControlNo, long datumControlNo, long forsaljningsprisControlNo, int mode)
    {
        long omkostnadsbeloppControlNo = forsaljningsprisControlNo + 1;
        string beteckning = GetXField(beteckningControlNo).Trim();
        double antal = Math.Abs(GetField(antalControlNo));
        if (beteckning.Length == 0 || antal == 0 || IsUserChangedField(omkostnadsbeloppControlNo))
            return 0;
        double average;
        if (!GetAverageCost(TableModel.GetTable("Transaktioner"), beteckning, GetXField(datumControlNo), out average))
            return 0;
        SetField(omkostnadsbeloppControlNo, CTMath.Round(average * antal));
        return average;
    }

    /// <summary>
    /// The average price per share of a security from its transactions (the Transaktioner table)
    /// dated up to saleDate, all when saleDate is empty, in order of date and time. A purchase or
    /// split adds its shares and its cost (Anskaffningspris, else price times shares plus
    /// courtage); a sale takes its shares out at the average, so it leaves the average as it was;
    /// a purchase into an empty holding starts a new average. False when the security has no
    /// purchase.
    /// </summary>
    public static bool GetAverageCost(DataTable transactions, string beteckning, string saleDate, out double average)
    {
        average = 0;
        if (transactions == null)
            return false;
        long lastDate = FormatString.StringToLong(saleDate.Replace("-", ""));
        double holding = 0;
        double cost = 0;
        bool found = false;
        DataView sorted = new DataView(transactions);
        sorted.Sort = "Datum ASC, Tid ASC";
        foreach (DataRowView row in sorted)
        {
            if (row["Namn"].ToString().Trim() != beteckning)
                continue;
            if (lastDate != 0 && FormatString.StringToLong(row["Datum"].ToString().Replace("-", "")) > lastDate)
                break;
            string handelse = row["Händelse"].ToString();
            double antal = Math.Abs(FormatString.StringToDouble(row["Antal"].ToString()));
            if (handelse.Contains("Köp") || handelse.Contains("Split"))
            {
                if (holding <= 0)
                {
                    holding = 0;
                    cost = 0;
                }
                double anskaffning = FormatString.StringToDouble(row["Anskaffningspris"].ToString());
                if (anskaffning == 0 && !handelse.Contains("Split"))
                    anskaffning = FormatString.StringToDouble(row["Pris/Styck"].ToString()) * antal + FormatString.StringToDouble(row["Courtage"].ToString());
                holding += antal;
                cost += anskaffning;
                if (holding > 0)
                {
                    average = cost / holding;
                    found = true;
                }
            }
            else if (handelse.Contains("Sälj"))
            {
                holding -= antal;
                cost -= average * antal;
            }
        }
        return found;
    }

    public void GetValuesFromBARtoPage2()
    {
    }

    /// <summary>
    /// Recomputes the gain and loss of every row on page 2.
    /// </summary>
    public void UpdatePage2()
    {
        foreach (long rowStart in page2RowStarts)
        {
            for (int row = 0; row < page2RowsPerBlock; row++)
            {
                long r = rowStart + row * 7;
                double value = GetField(r + 3) - GetField(r + 4);
                SetField(r + 5, CTMath.RoundDown(CTMath.PosValue(value)));
                SetField(r + 6, CTMath.RoundDown(CTMath.AbsNegValue(value)));
            }
        }
    }

    /// <summary>
    /// Recomputes the sums of page 1.
    /// </summary>
    public void UpdatePage1()
    {
        SumAll();
    }
}
