namespace CoreSharedConstants
{
    /// <summary>
    /// How a form control is edited and how StoreCtrlData keeps its value.
    /// </summary>
    public enum BL_EditType
    {
        EditType_NotSpecified = 0,
        Numeric,
        Value,
        XYC,
        Textbox,
        Personnr,
        Date,
        Barcode,
        CheckBox,
        RadioButton,
        RichTextBox,
        Image,
        ComboBox
    }

    public enum BL_TextAlignment
    {
        TextAlignment_NotSpecified = 0,
        TextAlignment_Left,
        Textalignment_Center,
        TextAlignment_Right,
        TextAlignment_Justified
    }

    public enum BL_VerticalAlignment
    {
        VerticalAlignment_NotSpecified = 0,
        VerticalAlignment_Top,
        VerticalAlignment_Center,
        VerticalAlignment_Bottom,
        VerticalAlignment_Stretch
    }

    public enum BL_FontStyle
    {
        FontStyle_NotSpecified = 0,
        FontStyle_Normal,
        FontSyle_Italic
    }

    public enum BL_TextWrapping
    {
        TextWrapping_NotSpecified = 0,
        TextStyle_Nowrap,
        TextStyle_Wrap,
        TextStyle_WrapWithOverflow
    }
}
