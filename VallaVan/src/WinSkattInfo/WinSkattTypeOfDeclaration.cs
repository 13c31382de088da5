namespace WinSkattInfo
{
    /// <summary>
    /// Values for WinSkattAppData.TypeOfDeclaration while forms move between periods. DBET is the
    /// unset type held while a main form is copied; the others are the declaration types the
    /// copied main forms give in CheckMainForm: 2 (forms 135 and 182), 3 (190 and 214) and 4
    /// (140 and 217).
    /// </summary>
    public enum WinSkattTypeOfDeclaration
    {
        DBET = 0,
        DBET__INDU_ = 2,
        DBER__INDU_ = 3,
        DBC__INDU_ = 4
    }
}
