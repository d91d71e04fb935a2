/*
 * Event argument types that carry one read-only value fixed at construction, in an untyped object
 * form and a generic typed form. The static Create on the untyped class infers T from its argument
 * and returns the generic type, not an instance of itself.
 */
using System;

namespace TELLAVEL.DotNetUtils
{
    public class ParameterEventArgs : EventArgs
    {
        public static ParameterEventArgs<T> Create<T>(T parameter)
        {
            return new ParameterEventArgs<T>(parameter);
        }

        private object _parameter;
        public ParameterEventArgs(object parameter)
        {
            _parameter = parameter;
        }

        public object Parameter
        {
            get { return _parameter; }
        }   
    }

    public class ParameterEventArgs<T> : EventArgs
    {
        private T _parameter;
        public ParameterEventArgs(T parameter)
        {
            _parameter = parameter;
        }

        public T Parameter
        {
            get { return _parameter; }
        }
    }
}
