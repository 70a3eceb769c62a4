/*
 * Places an advertisement image in a newsletter at a sequence position and carries the
 * advertisement id, code, title, description and image name for rendering.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;
using static Obdalor.Common.CommonExtensions;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class NewsLetterImage : IHasId<int>
    {
        public int Id { get; set; }
        public int IdCompany { get; set; }
        public int IdNewsLetter { get; set; }
        public int IdAdvertisementImage { get; set; }
        public int SequenceNumber { get; set; }

        //-- Sub properties
        public int IdAdvertisement { get; set; }
        public string AdvertisementCode { get; set; }
        public string AdvertisementTitle { get; set; }
        public string AdvertisementDescription { get; set; }
        public string AdvertisementImageName { get; set; }
        /// <summary>
        /// Nothing is stored here: each read runs AdvertisementTitle through the ToUrlName
        /// extension, so the value follows any change to the title.
        /// </summary>
        public string AdvertisementUrlName { get { return AdvertisementTitle.ToUrlName(); } }
    }
}
