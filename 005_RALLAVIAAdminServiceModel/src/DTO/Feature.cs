/*
 * A coded feature with a description and its settings, a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Feature
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public List<AdditionalValue> Settings { get; set; } = new List<AdditionalValue>();
    }
}
