using CoreFileSerializer;

namespace WinSkattMainClass
{
    public partial class WinSkattMain
    {
        /// <summary>
        /// None is the default value (0), used when no type is set.
        /// </summary>
        public enum DeclarationType { None, P1, P2, P3, P4 }
    }
}
