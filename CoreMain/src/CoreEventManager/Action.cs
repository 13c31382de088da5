/*
 * Pairs an ActionType with a value of any type, as one entry that EventManager records in a form's
 * undo history.
 */
using System;

namespace CoreEventManager
{
    public class Action
    {
        public object value;
        public ActionType type;
        public Action(ActionType _type, object _value)
        {
            this.type = _type;
            this.value = _value;
        }
    }
}
