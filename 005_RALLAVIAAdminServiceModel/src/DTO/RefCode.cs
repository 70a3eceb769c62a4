/*
 * Reference code with an id, a code and a description.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class RefCode
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        //-- Additional
        public string IdAndDescription { get { return string.Format("{0}. {1}", Id, Description); } }
        public string CodeAndDescription { get { return string.Format("{0}. {1}", Code, Description); } }
    }
}
