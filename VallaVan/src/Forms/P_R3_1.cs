/*
 * Handles the first page of the P_R3 worksheet. At load it stamps the page bar code and copies the
 * accounting period into its own start and end fields. It also copies the period into page two's
 * 191005004 and 191005005, then runs the inherited SumAll. An edit to any income or direct-cost
 * control reruns SumAll, so both totals and their shared colour are recomputed.
 */
using System;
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
public class P_R3_1 : P_R3
{
    public P_R3_1(long pageNo, long multNo) :
        base(pageNo, multNo)
    { }

    public override int PreProcessForm()
    {
        base.PreProcessForm();
        this.SetField(191000799, CoreInfo.ApplicationInfo.FormInfo.GetWorkSheetBarCode(191, "1"));
        // The period is split at '-'; without one only the start fields are set.
        if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
        {
            string[] tmpAr = WinSkattMain.Instance.AppData.RakenAr.Split('-');
            this.SetField(191000002, tmpAr[0]);
            if (tmpAr.Length > 1)
                this.SetField(191000003, tmpAr[1]);
            // Page two's period fields get the same values here, and P_R3_2 writes them as well.
            this.SetField(191005004, tmpAr[0]);
            if (tmpAr.Length > 1)
                this.SetField(191005005, tmpAr[1]);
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
            case 191000012:
                // 191000012 is only date-checked and feeds no total.
                CheckDate(controlNo);
                break;
            case 191000050:
            case 191000060:
            case 191000061:
            case 191000070:
            case 191000071:
            case 191000080:
            case 191000081:
            case 191000082:
            case 191000083:
            case 191000084:
            case 191000020:
            case 191000021:
            case 191000022:
            case 191000023:
            case 191000024:
            case 191000025:
            case 191000030:
            case 191000031:
            case 191000032:
            case 191000033:
            case 191000034:
                // Each listed control is one of the fields that SumAll adds into 191000040 or
                // 191000090.
                SumAll();
                break;
        }	// switch (controlNo)
		
		
		return (0);
	}

    public override int ProcessRightMouseButtonDown(long controlNo, long choice)
    {
        // Right-button presses go to ProcessButtonClicked, and choice is not used.
        this.ProcessButtonClicked(controlNo);
        return (0);
    }
}	// class P_R3_1
}
