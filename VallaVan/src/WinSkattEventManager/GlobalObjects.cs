/*
 * Holds plain data records used by the event manager: entries for form and note trees, a wrapped
 * DataTable, the fields saved for one form page, and objects pairing a previous value with a new
 * one for tree, note and balance changes. Each class only stores what its constructor is given and
 * has no behavior of its own.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using CoreConversionManager;
using CoreDataBase;
using CoreEventManager;
using CoreFileSerializer;
using CoreFormModel;
using CoreMain;

namespace WinSkattEventManager
{
    /// <summary>
    /// The constructor takes finished and link before multNo, which differs from the field order,
    /// so arguments must follow the parameter list.
    /// </summary>
    public class NoteTree_Object
    {
        public long formNo;
        public long multNo;
        public long enlNoInternal;
        public long enlNoExternal;
        public bool finished;
        public string link;

        public NoteTree_Object(long _formNo, bool _finished, string _link, long _multNo, long _enlNoInternal, long _enlNoExternal)
        {
            formNo = _formNo;
            multNo = _multNo;
            enlNoInternal = _enlNoInternal;
            enlNoExternal = _enlNoExternal;
            finished = _finished;
            link = _link;
        }
    }

    /// <summary>
    /// This matches NoteTree_Object and adds a print flag, which is passed last in the constructor.
    /// </summary>
    public class FormTree_Object
    {
        public long formNo;
        public long multNo;
        public long enlNoInternal;
        public long enlNoExternal;
        public bool finished;
        public bool print;
        public string link;

        public FormTree_Object(long _formNo, bool _finished, string _link, long _multNo, long _enlNoInternal, long _enlNoExternal, bool _print)
        {
            formNo = _formNo;
            multNo = _multNo;
            enlNoInternal = _enlNoInternal;
            enlNoExternal = _enlNoExternal;
            finished = _finished;
            link = _link;
            print = _print;
        }
    }

    public class ResBal_Object
    {
        public System.Data.DataTable table;

        public ResBal_Object(System.Data.DataTable _table)
        {
            table = _table;
        }
    }

    /// <summary>
    /// The field list is created in the constructor, so a new instance starts with an empty list
    /// rather than null, while pageNo starts at 0.
    /// </summary>
    public class SavedPageOfForm
    {
        public List<Field> fields;
        public long pageNo;

        public SavedPageOfForm()
        {
            fields = new List<Field>();
        }
    }

    public class NoteTreeChange_Value
    {
        public object previous_value;
        public object new_value;

        public NoteTreeChange_Value(object _previous_value, object _new_value)
        {
            previous_value = _previous_value;
            new_value = _new_value;
        }
    }

    public class FormTreeChange_Value
    {
        public object previous_value;
        public object new_value;

        public FormTreeChange_Value(object _previous_value, object _new_value)
        {
            previous_value = _previous_value;
            new_value = _new_value;
        }
    }

    public class TreeDelete_Value
    {
        public object previous_values;
        public object previous_object;

        /// <summary>
        /// The first argument is stored in previous_object and the second in previous_values, the
        /// reverse of the field declaration order.
        /// </summary>
        public TreeDelete_Value(object _value, object _previous_values)
        {
            previous_values = _previous_values;
            previous_object = _value;
        }
    }

    /// <summary>
    /// The previous and new values are held as object, so callers must cast them back to the type
    /// they stored.
    /// </summary>
    public class ResBalChange_Value
    {
        public object previous_value;
        public object new_value;

        public ResBalChange_Value(object _previous_value, object _new_value)
        {
            previous_value = _previous_value;
            new_value = _new_value;
        }
    }
}
