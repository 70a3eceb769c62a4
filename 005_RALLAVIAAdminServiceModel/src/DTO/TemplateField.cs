/*
 * Maps a template code to a property name. The generic version adds a converter that turns an
 * object of type T into the text for that field.
 */
using Obdalor.Common;
using System;
using System.Linq.Expressions;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class TemplateField<T>
    {
        public string Code { get; set; }
        public string PropertyName { get; set; }
        public Func<T, string> Convert { get; set; }
    }

    public class TemplateField
    {
        public string Code { get; set; }
        public string PropertyName { get; set; }
    }
}
