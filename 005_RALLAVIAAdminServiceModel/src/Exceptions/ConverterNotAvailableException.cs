/*
 * Exception whose message appends the given type name to a fixed no-converter text.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class ConverterNotAvailableException : Exception
    {
        public ConverterNotAvailableException(string typeName) : base("No converter available for type " + typeName)
        {
        }
    }
}
