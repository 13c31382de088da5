namespace CoreInfo
{
    /// <summary>
    /// Form numbers by worksheet name.
    /// </summary>
    public static class E_FormId
    {
        public const long P_216 = 216;
        public const long P_4DUP4 = 221;
    }

    /// <summary>
    /// Field numbers by form and field name, the same numbers as the fields' control numbers.
    /// </summary>
    public static class E_FieldId
    {
        /// <summary>
        /// The first car's model text, ending in its model year.
        /// </summary>
        public const long P_BBF_FORSTE_BIL = CtrlNo.P_BBF_1.MODELLAR;
        public const long P_BBF_BILKORSEL_1_1_2014 = CtrlNo.P_BBF_1.BILKORSEL_1_1_2014;
    }

    /// <summary>
    /// Page numbers of a form by page name, as the text that the bar code of the page carries.
    /// </summary>
    public static class E_MultNo
    {
        public const string P_4DUP4_1 = "1";
    }
}
