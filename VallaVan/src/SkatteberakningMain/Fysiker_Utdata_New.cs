/*
 * Derived output type that adds nothing to Fysiker_Utdata.
 */
namespace SkatteberakningMain
{
    public class Fysiker_Utdata_New : Fysiker_Utdata
    {
        public Fysiker_Utdata_New()
            : base()
        {
        }
    }
}
