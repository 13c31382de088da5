/*
 * Runs a tax worksheet page. At load it sets the tax year field, locks the computed share
 * 110000033, enables the two link controls only when GetMainForm returns 102 or 0, and runs
 * SumAll. Each edit in ProcessControl checks or toggles its input and usually calls SumAll. SumAll
 * rebuilds the derived amounts in a fixed chain, from products, percentages and a cap down to
 * 110000033. When that share changes, SumAll pushes it to linked form 102, which the link buttons
 * also open.
 */
using System.Windows;
using System.Windows.Controls;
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

namespace Forms
{
public class P_2199_1 : WinSkattFormWorksheet
{
    public P_2199_1(long pageNo, long multNo) :
        base(pageNo, multNo)
    { }

    public override int PreProcessForm()
    {
        base.PreProcessForm();

        SetBeskattningsAr(110000004);

        // 110000033 is written only by SumAll, so it is locked against typing.
        this.SetReadOnlyOnControl(110000033, true, true);

        if (this.GetMainForm() == 102 || this.GetMainForm() == 0)
        {
            this.EnableControls(true, 110000901, 110000900);
            // Both link controls show the same text, and ProcessLeftButtonClicked sends either of
            // them to form 102.
            this.SetHyperlinkText(110000901, "7.3");
            this.SetHyperlinkText(110000900, "7.3");
        }
        else
        {
            this.EnableControls(false, 110000901, 110000900);
        }

        SumAll();

        return (0);
    }

    public override int PostProcessForm()
    {
		base.PostProcessForm();
        return (0);
    }

    public override int ProcessControl(long controlNo)
    {
        base.ProcessControl(controlNo);
        switch (controlNo)
        {
            case 110000010:
            case 110000011:
            case 110000012:
            case 110000013:
            case 110000035:
                // Any of these five boxes passes itself and the whole group to
                // ToggleCheckBoxStatusX. SumAll follows because 110000010, 110000011 and 110000035
                // decide whether 110000028 is filled.
                this.ToggleCheckBoxStatusX(controlNo, 110000010, 110000011, 110000012, 110000013, 110000035);
                SumAll();
                break;
            case 110000019:
            case 110000020:
                CheckDate(controlNo);
                break;
            case 110000021:
            case 110000023:
                this.ToggleCheckBoxStatusX(controlNo, 110000021, 110000023);
                // Marking 110000023 clears date 110000022, the reverse of the rule under
                // 110000022, so the date and the two boxes stay in step.
                if (IsXSet(110000023)) { SetField(110000022, ""); }
                break;
            case 110000022:
                CheckDate(110000022);
                // A filled date sets 110000021 and clears 110000023; an emptied date does the
                // opposite.
                if (IsAnythingInField(110000022))
                {
                    SetField(110000021, "X");
                    SetField(110000023, "");
                }
                else
                {
                    SetField(110000021, "");
                    SetField(110000023, "X");
                }
                break;
            case 110000029:
                if (GetField(110000029) > 0)
                {
                    // Only the first matching warning is shown. When 110000024 is above zero the
                    // box check wins; the second message needs 110000024 at zero and 110000025
                    // above zero. The value is kept either way and SumAll still runs.
                    if (GetField(110000024) > 0 && !IsXSet(110000012))
                    {
                        QuickMessage.Show("Bostadsrätt ej förkryssat.", QuickMessage.Image.Warning);
                    }
                    else if (GetField(110000024) == 0 && GetField(110000025) > 0)
                    {
                        QuickMessage.Show("Ej inmatning vid avyttring av alster.", QuickMessage.Image.Warning);    
                    }
                }
                SumAll();
                break;
            case 110000030:
                if (GetField(110000030) > 0)
                {
                    if (GetField(110000024) > 0 && !IsXSet(110000013))
                    {
                        QuickMessage.Show("Hyresrätt ej förkryssat.", QuickMessage.Image.Warning);
                    }
                    else if (GetField(110000024) == 0 && GetField(110000025) > 0)
                    {
                        QuickMessage.Show("Ej inmatning vid avyttring av alster.", QuickMessage.Image.Warning);    
                    }
                }
                SumAll();
                break;
            case 110000031:
                if (GetField(110000031) > 0 && GetField(110000024) == 0 && GetField(110000025) > 0)
                {
                    QuickMessage.Show("Ej inmatning vid avyttring av alster.", QuickMessage.Image.Warning);    
                }
                SumAll();
                break;
            case 110000024:
            case 110000025:
            case 110000032:
            case 110000040:
                SumAll();
                break;
            case 110000036:
            case 110000037:
                ToggleCheckBoxStatusX(controlNo, 110000036, 110000037);
                break;
            case 110000038:
            case 110000039:
                ToggleCheckBoxStatusX(controlNo, 110000038, 110000039);
                break;
            case 110000060:
            case 110000061:
                SumAll();
                break;
            case 110000050:
            case 110000051:
                SumAll();
                break;
            case 110000909:
            case 110000910:
                // CheckPercent runs before SumAll because SumAll divides 110000909 and 110000910
                // by 100 as percentages.
                CheckPercent(controlNo);
                SumAll();
                break;
        }	// switch (controlNo)
		return (0);
	}

    public override int ProcessLeftButtonClicked(long controlNo)
    {
        base.ProcessLeftButtonClicked(controlNo);
        switch (controlNo)
        {
            case 110000900:
            case 110000901:
                // Opens form 102 at the field mapped from its control 102000046.
                WinSkattMain.Instance.ShowForm(102, 0, MainForm.ControlNoToFieldNo(102000046), 1);
                break;
        }
        return (0);
    }

    public override void SumAll()
    {
        // The share is saved before recalculation so that linked forms are refreshed only when it
        // moves.
        var oldValue = GetField(110000033);
        // Unless the user typed it, 110000040 is the product of 110000060 and 110000061, e.g. 4 ×
        // 2500 gives 10000. The flag is cleared after writing so the value stays computed on the
        // next run.
        if (IsUserChangedField(110000040) == false)
        {
            this.SetField(110000040, this.GetField(110000060) * this.GetField(110000061));
            this.SetUserChangedField(110000040, false);
        }
        // 110000041 is the difference passed through CTMath.PosValue. 110000042 takes the
        // 110000909 percentage of it, e.g. 8000 at 30 gives 2400.
        this.SetField(110000041, CoreCommonTypes.CTMath.PosValue(this.GetField(110000040) - this.GetField(110000031)));
        this.SetField(110000042, this.GetField(110000041) * (this.GetField(110000909) / 100));
        if (this.IsUserChangedField(110000024) == false)
        {
            // Same default rule for 110000024, from 110000050 times 110000051.
            this.SetField(110000024, this.GetField(110000050) * this.GetField(110000051));
            this.SetUserChangedField(110000024, false);
        }
        this.SetField(110000026, this.SumFields(110000024, 110000025));
        // 110000027 is CTMath.MinValue of 40000 and the total: a total of 55000 gives 40000, and
        // 12000 gives 12000.
        this.SetField(110000027, CoreCommonTypes.CTMath.MinValue(40000.0, this.GetField(110000026)));
        // If any of the three boxes is set, ConstMultiply puts 20 percent of 110000024 into
        // 110000028, e.g. 20000 gives 4000. With none set, 110000028 is zeroed.
        if (IsXSet(110000010) == true || IsXSet(110000011) == true || IsXSet(110000035) == true)
        { this.ConstMultiply(110000028, 110000024, 0.2); }
        else
        {
            this.SetField(110000028, 0);
        }
        // The remainder 110000032 is the total less the cap, the 20 percent part, 110000029 and
        // 110000030, passed through CTMath.PosValue. 110000033 is the 110000910 percentage of it.
        this.SetField(110000032, CoreCommonTypes.CTMath.PosValue(this.GetField(110000026) - this.SumFields(110000027, 110000028, 110000029, 110000030)));
        this.SetField(110000033, this.GetField(110000032) * (this.GetField(110000910) / 100));
        // The share can exceed the remainder only when 110000910 is above 100: 150 percent of 1000
        // gives 1500 and raises the warning.
        if (this.GetField(110000033) > this.GetField(110000032))
        {
            QuickMessage.Show("Den skatteskyldiges andel överstiger den totala andelen.", QuickMessage.Image.Warning);
            this.SetField(110000033, this.GetField(110000032) * (this.GetField(110000910) / 100));
        }

        var newValue = GetField(110000033);
        // Only a changed share triggers SumLinkedForms for form 102, so edits that leave it
        // unchanged cause no update across forms.
        if (oldValue != newValue)
        {
            SumLinkedForms(102, 110, false);
        }
    }

    
}	// class P_2199_1
}
