using CoreCommonTypes;
using CoreFormModel;
using CoreInfo;
using WinSkattMainClass;
using CoreSharedResources.Dialogs;
using CoreMainForm;
using CommonWinSkattFunctions;

/// <summary>
/// Kålla 6 blanketten.
/// </summary>
public class P_K6 : WinSkattFormWorksheet
{
    /// <summary>
    /// Worksheet base shared by both pages of form 195. SumAll and UpdatePage2 live here so that
    /// either page can recalculate the deferral.
    /// </summary>
    public P_K6(long pageNo, long multNo) : base(pageNo, multNo)
    {
    }

    /// <summary>
    /// Summerar alla fält i formuläret
    /// </summary>
    public override void SumAll()
    {
        //sparar uppskovsbeloppet som finns samt startbeloppet
        double uppskovsBelopp=GetField(195000062);
        // The deferral amount and its negative counterpart are captured before recalculation so a
        // change in either can trigger a full update of the main return.
        double uppskovsBelKval = GetField(195000063);

        bool updateInk1=false;

        //Omvandlingsuppgifter
        if (IsLinked(195,181))
        {
            // Only when this page is linked to form 181 are the two conversion fields taken from
            // the connected multiples and locked; otherwise the user types them.
            SetField(195000060, SumFieldsOnAllConnectedMultiplesFatherMultNo(GetMultNo(), 195, 181, new long[] { 181000262 }));
            SetField(195000061, SumFieldsOnAllConnectedMultiplesFatherMultNo(GetMultNo(), 195, 181, new long[] { 181005293 }));
            SetReadOnlyOnControls(true, true, new long[] { 195000060, 195000061 });
        }
        else
        {
            SetReadOnlyOnControls(false, false, new long[] { 195000060, 195000061 });
        }
        
        //Justering av erhållet uppskovsbelopp i samband med omvandling
        SetField(195000043, GetField(195000013, m_FormModel) - SumFields(new long[] 
        { 
            195000016, //2 Försäljningspris med avdrag för gjorda belopp, netto	
            195000015, //3A Räkenskapsenlig skattemässig restvärde vid starten	
            195000020, //3B Ackumulerad skattemässig värdeminskning under innehavstiden 
            195000060, //Uppskovsbelopp från förskylltigt belopp
            195000061, //Medlemmens andel av uppskovsbeloppet 
            195000025 //4B Skattemässig restvärde i det övertagna privatbostadsföretaget vid innehavstidens slut 
        }) + GetField(195000026));//3C Ökning av skattemässigt restvärde under innehavstiden för egna investeringar i bostaden

        if (IsXSet(195000050))
        {
            // Field 039 is a percentage, so 100 keeps the whole adjusted amount. For example, 200
            // 000 at 50 gives 100 000.
            SetField(195000044, GetField(195000043, m_FormModel) * (GetField(195000039, m_FormModel) / 100));
        }
        else
        {
            SetField(195000044, GetField(195000043, m_FormModel));
        }

        // The positive part of the sum goes to 062 and the negative part to 063, so at most one of
        // them is non-zero. For example, a sum of -30 000 gives 0 in 062 and 30 000 in 063.
        SetField(195000062, CoreCommonTypes.CTMath.PosValue(GetField(195000044) + GetField(195000027)));
        SetField(195000063, CoreCommonTypes.CTMath.AbsNegValue(GetField(195000044) + GetField(195000027)));

        //Sidan2
        SetField(195005064, GetField(195000039, m_FormModel));	// Medlemmens	Sidan2	10 kap. LSK 2 stycket, IL	Skatten hos bolaget
        // The ceiling is the member's percentage of 1 450 000. For example, 25 gives 362 500.
        SetField(195005065, 1450000 * (GetField(195005064, m_FormModel) / 100));
        


        //uppdatera sidan 2
        if ((uppskovsBelopp != GetField(195000062) || uppskovsBelKval != GetField(195000063)))
            updateInk1 = true;
        // The flag is true only when 062 or 063 actually changed. Otherwise UpdatePage2 relinks
        // the main return only if 069 changes.
        UpdatePage2(updateInk1);            
    }
   
    /// <summary>
    /// Uppdaterar fälten på sida 2
    /// </summary>
    public void UpdatePage2(bool updateInk1)
    {
        //sparar undan hur stort uppskovsbeloppet är innan, detta gör sedan att jag kan göra en full uppdatering av inkomstdeklarationen
        double uppskovsBelopp = GetField(195000069);

        //reglerna för det maximala uppskovsbeloppet sätts i sida 2 i de fält som är aktiverade.

        //Beloppet i 18 ska alltid finnas med.

        //om vi har ett uppskov ska uppskovsbeloppet sättas i fält 2 A till i sida 1
        if (!IsXSet(195000046) && !IsXSet(195000047) || IsXSet(195000046))
        {
            // Field 067 is used only when the 047 box alone is ticked. It is then capped at the
            // smaller of the deferral and the page 2 ceiling.
            SetField(195000067, 0);
        }
        else
        {
            SetField(195000067, CoreCommonTypes.CTMath.MinValue(GetField(195000062), GetField(195005065)));         //Mottaget uppskovsbelopp
        }

        
        //Summorna som ska jämföras
        //sänkt beviljningsgrund

        if (!IsXSet(195000046) && !IsXSet(195000047) || IsXSet(195000047))
        {
            // Unless only 046 is ticked, every page 2 comparison field is zeroed, including the
            // user's requested deferral in 068.
            SetZeroField(new long[] { 195005015, 195005017, 195005027, 195005051, 195005052, 195005056, 195005057, 195000068 });
        }
        else
        {
            SetField(195005015, GetField(195005013) + GetField(195005014));
            SetField(195005017, GetField(195005015) * (GetField(195005016) / 100));
            SetField(195005027, GetField(195005025) * (GetField(195005026) / 100));

            //vid sänkt lagstadga ska den lägsta halvan av fastigheten beskattas och rutorna 17 och 27 innan uppdelning av privatbostad/inkomstdel ska representera den lägsta halvan av huset.

            double maxPaslag = CTMath.MaxValue(GetField(195005017), GetField(195005027));
            // The lower bound is never negative: the sale gain minus the opening residual value,
            // scaled by the member's percentage.
            double minRegel15 = CTMath.PosValue((GetField(195000013) - GetField(195000016) - GetField(195000015)) * (GetField(195000039) / 100));
            
            // The comparison row is filled only when the larger of the two markups falls below the
            // lower bound; otherwise it is cleared so 057 reads 0.
            if (maxPaslag < minRegel15)
            {
                SetField(195005051, GetField(195000062));
                SetField(195005052, maxPaslag);
                SetField(195005056, minRegel15);
                SetField(195005057, GetField(195005051) + GetField(195005052) - GetField(195005056));
            }
            else
            {
                SetField(195005051, 0);
                SetField(195005052, 0);
                SetField(195005056, 0);
                SetField(195005057, 0);
            }

            //Ska endast göras om uppskovsbelopp faktiskt är större än 0
            double alt2 = GetOneOfTwoValues(195005017, 195005027);
            // The checks run in order and only the first matching branch applies. A request of 50
            // 000 or more that exceeds the limits is cut down to the lowest applicable limit.
            if (GetField(195000068) > 0 && GetField(195005057) < 50000 && alt2 < (GetField(195000013) - GetField(195000016)) * (GetField(195000039) / 100))
            {
                QuickMessage.Show("Du har inget uppskovsbelopp att göra avdrag för.", "FenraRex 2013.13.106");
                SetField(195000068, 0);
            }
            else if (GetField(195000068) > 0 && GetField(195000068) < 50000)
            {
                QuickMessage.Show("Minimala uppskovsbeloppet är 50 000 kr.", "FenraRex 2013.13.106");
                SetField(195000068, 0);
            }
            else if (GetField(195005057) > 0)
            {
                // The cap is the smallest of the ceiling, the deferral and the comparison result.
                // For example, 362 500, 300 000 and 120 000 give a cap of 120 000.
                if (GetField(195000068) > CTMath.MinValue(CTMath.MinValue(GetField(195005065), GetField(195000062)), GetField(195005057)))
                {
                    QuickMessage.Show("Maximala uppskovsbeloppet är " + FormatString.DoubleToString((CTMath.MinValue(CTMath.MinValue(GetField(195005065), GetField(195000062)), GetField(195005057)))) + " kr enligt de uppgifter som fyllts i på sidan 2.", "FenraRex 2013.13.106");
                    SetField(195000068, (CTMath.MinValue(CTMath.MinValue(GetField(195005065), GetField(195000062)), GetField(195005057))));
                }
            }
            else if (GetField(195000068) > CTMath.MinValue(GetField(195005065), GetField(195000062)))
            {
                QuickMessage.Show("Maximala uppskovsbeloppet är " + FormatString.DoubleToString((CTMath.MinValue(GetField(195005065), GetField(195000062)))) + " kr enligt de uppgifter som fyllts i på sidan 2.", "FenraRex 2013.13.106");
                SetField(195000068, CTMath.MinValue(GetField(195005065), GetField(195000062)));
            }
        }

        //fält d1 = uppskovbelopp
        if (IsXSet(195000046) || IsXSet(195000047))
        {
            // The remaining deferral is the deferral minus the amount received and the amount
            // requested. It is set before the relink check below, so that check compares the new
            // value against the one from before this call.
            SetField(195000069, GetField(195000062) - GetField(195000067) - GetField(195000068));                                          //Uppskovsbeloppet
        }
        else
        {
            SetField(195000069, 0);
        }

        //uppdatera hela huvuduppslaget
        if (uppskovsBelopp != GetField(195000069) || updateInk1)
            SumLinkedForms(102, 195, false);
    }

}
