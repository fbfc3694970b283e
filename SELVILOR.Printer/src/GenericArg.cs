/*
 * Carries an action delegate together with an argument and a result, so one object can be handed
 * to a method and read back after it runs. The As methods return the argument only when its
 * runtime type matches exactly and fall back to the given default otherwise.
 */
using System;

namespace SELVILOR.Printer
{
    public class GenericArg : IDisposable
    {
        public Action<GenericArg> actionMethod = null;
        /// <summary>
        /// No constructor sets it and the copy constructor does not copy it; it holds a value only
        /// when a caller assigns it directly.
        /// </summary>
        public Action<GenericArg> callbackMethod = null;

        public object argument { get; set; } = null;
        public object result { get; set; } = null;

        public GenericArg(Action<GenericArg> actionMethod, object arg)
        {
            this.actionMethod = actionMethod;
            this.argument = arg;
        }
        public GenericArg(Action<GenericArg> actionMethod, object arg, object result)
        {
            this.actionMethod = actionMethod;
            this.argument = arg;
            this.result = result;
        }
        /// <summary>
        /// Copies the action, argument and result references, so the argument and result objects
        /// are shared with the source.
        /// </summary>
        public GenericArg(GenericArg arg)
        {
            this.actionMethod = arg.actionMethod;
            this.argument = arg.argument;
            this.result = arg.result;
        }

        public bool? AsBool(bool? defaultVal)
        {
            if (this.argument is bool)
            {
                return (bool)argument;
            }
            return defaultVal;
        }
        public string AsString(string defaultVal = null)
        {
            if (this.argument is string)
            {
                return (string)argument;
            }
            return defaultVal;
        }
        /// <summary>
        /// Only a boxed int matches, so a long or a numeric string returns defaultVal.
        /// </summary>
        public int? AsInt(int? defaultVal)
        {
            if (this.argument is int)
            {
                return (int)argument;
            }
            return defaultVal;
        }
        /// <summary>
        /// Drops only the two delegate references; argument and result stay set.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.actionMethod = null;
            }
            catch (Exception)
            { }
            try
            {
                this.callbackMethod = null;
            }
            catch (Exception)
            { }
        }
    }
}
