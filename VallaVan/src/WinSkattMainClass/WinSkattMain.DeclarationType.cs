using CoreFileSerializer;

namespace WinSkattMainClass
{
    public partial class WinSkattMain
    {
        /// <summary>
        /// None is the default value (0), used when no type is set. P1 to P4 are the values 1 to 4
        /// that CheckMainForm stores; the rest follow them.
        /// </summary>
        public enum DeclarationType { None, P1, P2, P3, P4, Unknown, NEof, NEj, NEdf, FL }
    }
}
