/*
 * Holds the values before and after one control edit, together with the form's EnclNoInternal and
 * SerieNo read at construction, so the edit can be traced back to its form. The form argument is
 * dereferenced, so it must not be null.
 */
using CoreFormModel;

namespace CoreEventManager
{
    public class SetField_Value
    {
        public object previous_value;
        public object new_value;
        public long controlNo;
        public long enclNoInternal;
        public long serieNo;
        public SetField_Value(object _previous_value, object _new_value, long _controlNo, Form form)
        {
            this.previous_value = _previous_value;
            this.new_value = _new_value;
            this.controlNo = _controlNo;
            this.enclNoInternal = form.EnclNoInternal;
            this.serieNo = form.SerieNo;
        }
    }
}
