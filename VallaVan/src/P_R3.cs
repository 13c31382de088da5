/*
 * Shared base for the two pages of the worksheet. SumAll, called by page one, totals income into
 * 191000040 and direct costs into 191000090, and colours both red when they differ. UpdatePage2,
 * called by page two, writes a signed sum into 191005049. It also splits a signed result into
 * 191005080 and 191005081 and refreshes form 202 only when either half changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CoreCommonTypes;
using CoreMainForm;
using CoreInfo;
using CoreSharedResources;
using CommonWinSkattFunctions;
using CoreEventManager;
using CoreDataBase;
using ActiproSoftware.Windows.Controls.Ribbon;
using WinSkattMainClass;
using CoreSharedResources.Dialogs;
using System.Xml.XPath;
using ActiproSoftware.Windows;

public class P_R3 : WinSkattFormWorksheet
{
    public P_R3(long pageNo, long multNo) :
        base(pageNo, multNo)
    { }

    public override void SumAll()
    {
        // Inkomster
        double sum1 = GetLoopValues(191000020, 191000025) + GetLoopValues(191000030, 191000034);
        this.SetField(191000040, sum1);

        // Direkta kostnader
        double sum2 = GetField(191000050) + GetField(191000060) + GetField(191000061) + GetField(191000070) + 
            GetField(191000071) + GetLoopValues(191000080, 191000084);
        this.SetField(191000090, sum2);

        // Equal totals get a fixed gray, ARGB 255,103,103,103. Unequal ones, e.g. 5000 against
        // 4800, turn both totals red.
        System.Windows.Media.SolidColorBrush brush = null;
        if (GetField(191000040) != GetField(191000090))
        {
            brush = System.Windows.Media.Brushes.Red;
        }
        else
        {
            brush = new SolidColorBrush(Color.FromArgb(255, 103, 103, 103));
        }
        SetControlForegroundBrush(191000040, brush);
        SetControlForegroundBrush(191000090, brush);
    }

    public void UpdatePage2()
    {
        // Spara gamla värden för jämförelse
        double origOverskott = GetField(191005080);
        double origUnderskott = GetField(191005081);
        
        // After the two single fields and the first loop range, 191005025 to 191005029 are
        // subtracted as a group. The remaining fields are added or subtracted one by one, and
        // 191005021 and 191005022 are not used.
        double sum1 = GetField(191005020) + 
	                    GetField(191005044) + GetField(191005045) +
	                    GetLoopValues(191005023, 191005024) -
	                    GetLoopValues(191005025, 191005029) +
	                    GetField(191005030) -
	                    GetField(191005031) +
	                    GetField(191005032) -
	                    GetField(191005033) +
	                    GetField(191005034) -
	                    GetField(191005035) -
	                    GetField(191005036) +
	                    GetField(191005037) -
	                    GetField(191005038) +
	                    GetField(191005039) -
	                    GetField(191005040) +
	                    GetField(191005041) -
	                    GetField(191005042) -
	                    GetField(191005043);

        this.SetField(191005049, sum1);

        // Adds 191005074 to 191005075 and 191005053 to 191005054 and subtracts 191005055 to
        // 191005059. It then adds or subtracts single fields up to 191005072 and leaves out
        // 191005073.
        double res1 = GetLoopValues(191005074, 191005075) +
		        GetLoopValues(191005053, 191005054) -
		        GetLoopValues(191005055, 191005059) +
		        GetField(191005060) -
		        GetField(191005061) +
		        GetField(191005062) -
		        GetField(191005063) +
		        GetField(191005064) -
		        GetField(191005065) -
		        GetField(191005066) +
		        GetField(191005067) -
		        GetField(191005068) +
		        GetField(191005069) -
		        GetField(191005070) +
		        GetField(191005071) -
		        GetField(191005072);

        // Both halves come from the same res1, one through CTMath.PosValue and one through
        // CTMath.AbsNegValue.
        this.SetField(191005080, CoreCommonTypes.CTMath.PosValue(res1));
        this.SetField(191005081, CoreCommonTypes.CTMath.AbsNegValue(res1));

        // Comparing with the values saved on entry means form 202 is recalculated only when a half
        // has changed.
        if (origOverskott != GetField(191005080) ||
            origUnderskott != GetField(191005081))
        {   // Uppdatera länkade blanketter
            SumLinkedForms(202, 191, false);
        }
    }

    public void UpdatePFond(bool quiet = true)
    {
        double ret = GetField(191005069);
        // A warning needs quiet set to false, IsFarProcess false and a positive 191005069. With
        // the default quiet of true, nothing is shown.
        if (quiet == false && IsFarProcess == false && ret > 0)
        {   // Återföringen av periodiseringsfonden överstiger summan av ingångsvärden.
            QuickMessage.Show("Återföringen av periodiseringfonden överstiger summan av ingångsvärden.", QuickMessage.Image.Warning);
        }
    }
}
