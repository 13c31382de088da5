namespace Forms
{
    /// <summary>
    /// Worksheet (form) numbers by worksheet name, as FormInfo lists them.
    /// </summary>
    public enum WSForms : long
    {
        R3P4 = 194,
        N3B = 197
    }
}
