/*
 * Text substitution contracts: a factory picks a converter for a data object, optional additional
 * values and a prefix; the generic form adds typed template fields.
 */
using System.Collections.Generic;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ITextConverter
    {
        string ConvertText(string text, object data);
        string Prefix { get; }
    }

    public interface ITextConverterFactory
    {
        ITextConverter GetConverter(object data, List<AdditionalValue> additionalValues = null, string prefix = "");
    }

    public interface ITextConverter<T> : ITextConverter
    {
        List<TemplateField<T>> TemplateFields { get; }

        /// <summary>
        /// Typed overload alongside the object-based ConvertText inherited from ITextConverter.
        /// </summary>
        string ConvertText(string text, T data);
    }
}
