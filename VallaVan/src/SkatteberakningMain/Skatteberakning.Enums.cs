/*
 * Two int-backed enums nested in the partial window class.
 */
using System.Windows;
using System.Windows.Markup;


namespace SkatteberakningMain {
    /// <summary>
    /// Skatteberakning
    /// </summary>
    public partial class Skatteberakning : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// None is zero, the value an unassigned field gets.
        /// </summary>
        public enum DebiteringsForteckning : int {
            None = 0,
            DebiteringThisYear = 1,
            DebiteringNextYear = 2,
        }
        
        /// <summary>
        /// Each odd value has its NY form next; None is 9, so zero names no member.
        /// </summary>
        public enum TypeOfBerakning : int {
            Fysiker = 1,
            FysikerNY = 2,
            Aktiebolag = 3,
            AktiebolagNY = 4,
            Stiftelse = 5,
            StiftelseNY = 6,
            Handelsbolag = 7,
            HandelsbolagNY = 8,
            None = 9,
        }
    }
}
