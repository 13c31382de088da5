/*
 * Holds eight text values describing an SIE import in GuideSieImport: file name, org number, name,
 * file date, accounting year, path, SIE level and chart of accounts type. It also supplies five
 * worksheet pages for a guide. GuideSieImport is a plain data holder: each property reads and
 * writes one public field, so code using the field and code using the property share the same
 * value. The P_BSNYD_1 to P_BSNYD_5 pages add no field logic of their own. Each override calls the
 * base worksheet method and returns 0, and a right-click is passed to ProcessButtonClicked with
 * its control number.
 */
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreSharedResources;
using Forms;
using CoreCommonTypes;


namespace WinSkatt.Guides.Ny
{
    /// <summary>
    /// No constructor sets the fields, so every value stays null until it is assigned.
    /// </summary>
    public class GuideSieImport
    {
        public string filnamn;
        public string orgnr;
        public string namn;
        public string fildatum;
        public string rakenAr;
        public string filePath;
        public string sieniva;
        public string kontoplanTyp;

        public string Filnamn
        {
            get { return filnamn; }
            set { filnamn = value; }
        }

        public string Orgnr
        {
            get { return orgnr; }
            set { orgnr = value; }
        }

        public string Namn
        {
            get { return namn; }
            set { namn = value; }
        }

        public string Fildatum
        {
            get { return fildatum; }
            set { fildatum = value; }
        }

        /// <summary>
        /// Räkenår is backed by rakenAr; the property and field names differ, so search for both
        /// when tracing the accounting year.
        /// </summary>
        public string Räkenår
        {
            get { return rakenAr; }
            set { rakenAr = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        /// <summary>
        /// SIEnivå is backed by sieniva, and KontoplanTyp below is backed by kontoplanTyp.
        /// </summary>
        public string SIEnivå
        {
            get { return sieniva; }
            set { sieniva = value; }
        }

        public string KontoplanTyp
        {
            get { return kontoplanTyp; }
            set { kontoplanTyp = value; }
        }
    }
}

namespace Forms
{
    /// <summary>
    /// First of five guide pages that keep the base worksheet behaviour unchanged.
    /// </summary>
    public class P_BSNYD_1 : WinSkattFormWorksheet
    {
        public P_BSNYD_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        /// <summary>
        /// Calls base first so the standard form setup still runs; nothing is added after it.
        /// </summary>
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

        public override int ProcessControl(long controlNo)
        {
            // Every control is forwarded to the base worksheet; no control number gets extra
            // handling here.
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
            }

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // A right-click is handled as a click on the same control, and the base
            // ProcessRightMouseButtonDown is not called.
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
    }

    /// <summary>
    /// Second guide page, with the same pass-through shape as P_BSNYD_1.
    /// </summary>
    public class P_BSNYD_2 : WinSkattFormWorksheet
    {
        public P_BSNYD_2(long pageNo, long multNo)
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

        public override int ProcessControl(long controlNo)
        {
            // Control handling is left entirely to the base worksheet.
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
            }

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
    }

    /// <summary>
    /// Third guide page, with the same pass-through shape as P_BSNYD_1.
    /// </summary>
    public class P_BSNYD_3 : WinSkattFormWorksheet
    {
        public P_BSNYD_3(long pageNo, long multNo)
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

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
            }

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // A right-click is turned into a button click on the same control.
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
    }

    /// <summary>
    /// Fourth guide page, with the same pass-through shape as P_BSNYD_1.
    /// </summary>
    public class P_BSNYD_4 : WinSkattFormWorksheet
    {
        public P_BSNYD_4(long pageNo, long multNo)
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

        public override int ProcessControl(long controlNo)
        {
            // Control handling is left entirely to the base worksheet.
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
            }

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
    }

    /// <summary>
    /// Fifth guide page, with the same pass-through shape as P_BSNYD_1.
    /// </summary>
    public class P_BSNYD_5 : WinSkattFormWorksheet
    {
        public P_BSNYD_5(long pageNo, long multNo)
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

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
            }

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // A right-click is turned into a button click on the same control.
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
    }
}
