/*
 * Handles page two of the P_R3 worksheet. At load it stamps the page bar code, the accounting
 * period and the person number, then runs the inherited UpdatePage2. Each listed edit reruns
 * UpdatePage2, which rebuilds the sum and the split result and notifies form 202 when the result
 * changes.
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
public class P_R3_2 : P_R3
{
    public P_R3_2(long pageNo, long multNo) :
        base(pageNo, multNo)
    { }

    public override int PreProcessForm()
    {
        base.PreProcessForm();
        this.SetField(191005799, CoreInfo.ApplicationInfo.FormInfo.GetWorkSheetBarCode(191, "2"));
        if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
        {
            // Same split at '-' as page one: without a hyphen only 191005004 is set.
            string[] tmpAr = WinSkattMain.Instance.AppData.RakenAr.Split('-');
            this.SetField(191005004, tmpAr[0]);
            if (tmpAr.Length > 1)
                this.SetField(191005005, tmpAr[1]);
        }
        // The person number comes from WinSkattMain.Instance.BasInfo and is written each time
        // PreProcessForm runs.
        this.SetField(191005010, WinSkattMain.Instance.BasInfo.PersonNo);

        UpdatePage2();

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
            // Each control used by either sum in UpdatePage2 falls through to the shared call.
            // 191005021, 191005022 and 191005073 are not listed and cause no recalculation.
            case 191005020:

            case 191005023:
            case 191005024:
            case 191005025:
            case 191005026:
            case 191005027:
            case 191005028:
            case 191005029:
            case 191005030:
            case 191005031:
            case 191005032:
            case 191005033:
            case 191005034:
            case 191005035:
            case 191005036:
            case 191005037:
            case 191005038:
            case 191005039:
            case 191005040:
            case 191005041:
            case 191005042:
            case 191005043:
            case 191005044:
            case 191005045:

            case 191005053:
            case 191005054:
            case 191005055:
            case 191005056:
            case 191005057:
            case 191005058:
            case 191005059:
            case 191005060:
            case 191005061:
            case 191005062:
            case 191005063:
            case 191005064:
            case 191005065:
            case 191005066:
            case 191005067:
            case 191005068:
            case 191005069:
            case 191005070:
                // 191005069 and 191005070 also call UpdatePFond with its default quiet argument
                // before the totals are rebuilt.
                if (controlNo == 191005069 ||
                    controlNo == 191005070)
                { UpdatePFond(); }
                UpdatePage2();
                break;
            // These fields feed only the second result in UpdatePage2, yet they use the same call.
            case 191005071:
            case 191005072:

            case 191005074:
            case 191005075:
                UpdatePage2();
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
}	// class P_R3_2
}
