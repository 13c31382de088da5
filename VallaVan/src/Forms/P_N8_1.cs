/*
 * Fills a worksheet page with its bar code and the accounting period. It keeps two derived totals,
 * 189000061 and 189000081, current and pushes changes to linked forms 137, 202 and 209.
 * ProcessControl recomputes only the total touched by the edited control. SumAll rebuilds both
 * totals and refreshes each of those linked forms that exists.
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
public class P_N8_1 : WinSkattFormWorksheet
{
    public P_N8_1(long pageNo, long multNo) :
        base(pageNo, multNo)
    { }

    public override int PreProcessForm()
    {
        base.PreProcessForm();
        this.SetField(189000799, CoreInfo.ApplicationInfo.FormInfo.GetWorkSheetBarCode(189, "1"));
        // Splits the accounting period at '-' into a start and an end. Without a hyphen only the
        // start is set.
        if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
        {
            string[] tmpAr = WinSkattMain.Instance.AppData.RakenAr.Split('-');
            this.SetField(189000003, tmpAr[0]);
            if (tmpAr.Length > 1)
                this.SetField(189000004, tmpAr[1]);
        }           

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
            case 189000003:
            case 189000004:
                // After CheckRYear, the user-changed flag follows the field's content: clearing
                // the field drops the flag, and any entry sets it.
                this.CheckRYear(controlNo, 189000004);
                if (this.EmptyField(controlNo))
                {
                    this.SetUserChangedField(controlNo, false);
                    break;
                }
                else
                {
                    this.SetUserChangedField(controlNo, true);
                    break;
                }
            case 189000021:
            case 189000026:
            case 189000031:
            case 189000036:
                // The four cases run from 189000021 to 189000036, spaced 5 apart. GetLoopValues
                // gets that same range and the 5, together with the current multiple number.
                this.SetField(189000061, GetLoopValues(189000021, 189000036, 5, GetMultNo()));
                SumLinkedForms(137, 189, false);
                break;
            case 189000071:
            case 189000076:
                this.SetField(189000081, GetField(189000071) + GetField(189000076));
                // Each linked form is refreshed only if FormExist finds it.
                if (FormExist(137)) { SumLinkedForms(137, 189, false); }
                if (FormExist(202)) { SumLinkedForms(202, 189, false); }
                if (FormExist(209)) { SumLinkedForms(209, 189, false); }
                break;
            case 189000091:
            // These fields feed no local total, so only the linked forms are refreshed.
            case 189000111:
                if (FormExist(137)) { SumLinkedForms(137, 189, false); }
                if (FormExist(202)) { SumLinkedForms(202, 189, false); }
                if (FormExist(209)) { SumLinkedForms(209, 189, false); }
                break;
        }	// switch (controlNo)
		
		
		return (0);
	}

    public override int ProcessRightMouseButtonDown(long controlNo, long choice)
    {
        // A right-button press is routed to ProcessButtonClicked, and the choice argument is not
        // used.
        this.ProcessButtonClicked(controlNo);
        return (0);
    }

    public override void SumAll()
    {
        // Repeats both per-control calculations at once and refreshes linked forms 137, 202 and
        // 209 where they exist.
        this.SetField(189000061, GetLoopValues(189000021, 189000036, 5, GetMultNo()));
        this.SetField(189000081, GetField(189000071) + GetField(189000076));
        if (FormExist(137)) { SumLinkedForms(137, 189, false); }
        if (FormExist(202)) { SumLinkedForms(202, 189, false); }
        if (FormExist(209)) { SumLinkedForms(209, 189, false); }
    }
}	// class P_N8_1
}
