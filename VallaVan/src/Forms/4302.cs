/*
 * Worksheet logic for the two pages of form 4302. Both pages copy identity details from the shared
 * basic info and keep one total in step with its three parts. Both pages derive from P_4302, whose
 * SumAll adds 411000022, 411000023 and 411000029 into 411000024 and refreshes the ID and phone
 * fields. Page 1 fills taxation year, ID, name and address when it opens, and redoes the total
 * when a part changes. Page 2 fills ID and phone, and records a phone edit as user-changed, which
 * stops later refreshes in PreProcessForm and SumAll from overwriting it. When the tax calculation
 * dialog is open, either page raises static Skatteberakning flags so the dialog refreshes.
 */
using CommonWinSkattFunctions;
using WinSkattMainClass;
using CoreCommonTypes;
using CoreSharedResources;
using CoreMainForm;
using System.Windows;
using SkatteberakningMain;

/// <summary>
/// This is the shared base for both 4302 pages. SumAll recomputes the total and refreshes the ID
/// and, unless the user edited it, the phone number from the basic details.
/// </summary>
public class P_4302 : WinSkattFormWorksheet
{
    /// <summary>
    /// Page and multiple numbers are passed straight to the base worksheet.
    /// </summary>
    public P_4302(long pageNo,long multNo)
        : base(pageNo, multNo)
	{
	}

    public override int PreProcessForm()
    {
        base.PreProcessForm();

        return 0;
    }

    public override int PostProcessForm()
    {
        base.PostProcessForm();

        return 0;
    }

    public override void SumAll()
    {
        // This is the same sum as in P_4302_1.ProcessControl, so a change to the parts must be
        // made in both places; e.g. 1000 + 250 + 0 sets 411000024 to 1250.
        SetField(411000024, GetField(411000022)
                            + GetField(411000023)
                            + GetField(411000029));

        //fält Personnummer 411005001
        SetField(411005001, WinSkattMain.Instance.BasInfo.PersonNo);
        //fält Telefonnummer 411005076
        if (!IsUserChangedField(411005076))
            SetField(411005076, WinSkattMain.Instance.BasInfo.TelephoneNo);

    }

}
namespace Forms {
    public class P_4302_1 : P_4302 {
        public P_4302_1(long pageNo, long multNo)
            : base(pageNo, multNo) {
        }

        public override int PreProcessForm() {
            base.PreProcessForm();

            // Form 265 is touched only when an instance exists, looked up by its first multiple
            // number.
            if (FormExist(265, GetFirstMultNoInForm(265))) {
                SetBeskattningsAr(265000004, false);
            }

            // The taxation year field is filled only while no user edit is recorded for it.
            if (!IsUserChangedField(411000001)) {
                SetBeskattningsAr(411000001);
            }
            
            SetField(411000002, WinSkattMain.Instance.BasInfo.PersonNo);     //PersonREgisterNr
            SetField(411000003, WinSkattMain.Instance.BasInfo.Name);         //Namnrad
            SetField(411000004, WinSkattMain.Instance.BasInfo.StreetAdress); //streetaddress
            // Zip code and city are joined with one space, so empty values still leave a single
            // space in the field.
            SetField(411000005, WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City);  //ZipCode + City

            // Static flags tell the open tax calculation dialog to rebuild its combo box items and
            // layout for the values just set.
            if (WinSkattMain.Instance.SkatteberakningDialogOpen == true)
            {
                Skatteberakning.UpdateComboBoxItems = true;
                Skatteberakning.Update_Layout = true;
            }



            return 0;
        }

        public override int PostProcessForm() {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo) {
            base.ProcessControl(controlNo);

            switch (controlNo) {
                case 411000002:             //PNR
                    // Each edit of the person number is checked through CheckPersonNumber.
                    CheckPersonNumber(controlNo);
                    break;

                case 411000022:  //8301
                case 411000023:  //8302
                case 411000029:  //8308

                    // Recomputed on any change to one of the three parts; e.g. 500 + 300 + 200
                    // sets 411000024 to 1000.
                    SetField(411000024, GetField(411000022)
                                       + GetField(411000023)
                                       + GetField(411000029));
                    break;
            }

            //Uppdatera säkert för alla fält med CID 411
            if (WinSkattMain.Instance.SkatteberakningDialogOpen == true)
            {
               // Only the year field also needs new combo items and layout, because it changes the
               // taxation year the dialog shows.
               if (controlNo == 411000001)
                {
                    Skatteberakning.UpdateComboBoxItems = true;
                   Skatteberakning.Update_Layout = true;

                }
                // Every control of this page, listed in the switch or not, flags a recalculation
                // while the dialog is open.
                Skatteberakning.UpdateBerakning = true;
            }

            return 0;
            
        }

        public override int ProcessRightMouseButtonDown(long controlNo,
                                                        long choice) {
            // A right-click is handled as a click on the same control.
            ProcessButtonClicked(controlNo);

            switch (controlNo) {

            }

            return 0;
        }
    }

    public class P_4302_2 : P_4302
    {
        public P_4302_2(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // The ID is always overwritten, while the phone number below keeps a user edit.
            SetField(411005001, WinSkattMain.Instance.BasInfo.PersonNo);     //PersonREgisterNr
            if(!IsUserChangedField(411005076))
                SetField(411005076, WinSkattMain.Instance.BasInfo.TelephoneNo);
            
            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                case 411005076:             //411005076 telefonnummer
                    // Recording the edit makes PreProcessForm and SumAll leave the phone number as
                    // typed; nothing in these pages clears the mark again.
                    SetUserChangedField(controlNo, true);
                    break;

            }

            // Any control on this page flags a recalculation when the tax calculation dialog is
            // open.
            if (WinSkattMain.Instance.SkatteberakningDialogOpen == true)
            {
                Skatteberakning.UpdateBerakning = true;
            }
            
            return 0;

        }

        public override int ProcessRightMouseButtonDown(long controlNo,
                                                        long choice)
        {
            // A right-click is handled as a click on the same control.
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
    }
}
