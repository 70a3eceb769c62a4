/*
 * Data shapes for dive logs. DiveLog is the full read model: spot and shop details, photos, the
 * references of its neighbouring logs, and remarks in several languages. Each ForInsert/ForUpdate
 * pair splits the fields a client request carries from the extra ids and metadata that the derived
 * class adds. DiveLogFeedback holds a comment on a log, DiveLogPhotoSmall is built from a
 * DiveLogPhoto, and DiveLogPhotoForSelect maps photo rows to OrmLite column aliases. The only
 * behaviour is the computed SpotDisplayName, the reference generated in the insert request's
 * constructor, and the FromDiveLog conversion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;
using System.Linq;

namespace LanreVik.ServiceModel.DTO
{
    public class DiveLog : IHasId<int>
    {
        public int Id { get; set; }
        
        public string Reference { get; set; }

        public string SpotReference { get; set; }

        public string SpotName { get; set; }
       
        public List<string> SpotNickNames { get; set; }

        /// <summary>
        /// Read-only and computed on every access, so it always reflects the current SpotName and
        /// SpotNickNames.
        /// </summary>
        public string SpotDisplayName
        {
            get
            {
                // A null or empty nickname list yields SpotName alone, which is itself null when
                // SpotName is unset.
                if (SpotNickNames.IsNullOrEmpty()) return SpotName;
                // The name is followed by ", " and the nicknames are joined by a bare comma, so
                // SpotName "X" with nicknames ["A","B"] gives "X, A,B".
                return $"{SpotName}, {string.Join(",", SpotNickNames)}";
            }
        }
        public string Name { get; set; }
       
        public string Remarks { get; set; }

        public int Stars { get; set; }

        public DateTime Datetime { get; set; }

        public int MetersVisible { get; set; }

        public int NrDivers { get; set; }

        public int ParkingPlace { get; set; }

        public int Kind { get; set; }

        public int WaterTemperature { get; set; }

        public int DepthForTemp { get; set; }

        public DateTime DateDive { get; set; }

        public string IP { get; set; }

        public string ShopReference { get; set; }

        public string ShopName { get; set; }

        public string Language { get; set; }

        public int? CreatorId { get; set; }

        public List<DiveLogPhoto> Photos { get; set; }

        /// <summary>
        /// PreviousReference and NextReference are the references of the neighbouring logs, the
        /// same trio that DiveLogReferences carries.
        /// </summary>
        public string PreviousReference { get; set; }
        public string NextReference { get; set; }

        /// <summary>
        /// Per-language remarks, held alongside the general Remarks field; their suffixes are upper
        /// case here but mixed case in the insert and update classes.
        /// </summary>
        public string Remarks_NL { get; set; }
        public string Remarks_EN { get; set; }
        public string Remarks_DE { get; set; }
        public string Remarks_FR { get; set; }
    }

    public class DiveLogForInsertRequest
    {
        /// <summary>
        /// The constructor always assigns a fresh reference from ReferenceGenerator.Generate(11). A
        /// deserialized request with no Reference keeps this one, while an incoming Reference
        /// overwrites it through the setter after construction. DiveLogForInsert inherits the
        /// behaviour.
        /// </summary>
        public DiveLogForInsertRequest()
        {
            this.Reference = ReferenceGenerator.Generate(11);

        }

        public string Reference { get; set; }

        public string SpotReference { get; set; }

        public string Name { get; set; }

        public string Remarks { get; set; }

        public int Stars { get; set; }

        public int MetersVisible { get; set; }

        public int NrDivers { get; set; }

        public int ParkingPlace { get; set; }

        public int Kind { get; set; }

        public int WaterTemperature { get; set; }

        public int DepthForTemp { get; set; }
        
        public DateTime DateDive { get; set; }

        public string ShopReference { get; set; }

        public string Language { get; set; }

        public List<DiveLogPhotoForUpdate> Photos { get; set; }
    }

    /// <summary>
    /// Extends the client request with the resolved spot, shop, creator and customer ids, a
    /// timestamp, the IP and per-language remarks.
    /// </summary>
    public class DiveLogForInsert : DiveLogForInsertRequest
    {
        public int? CreatorId { get; set; }

        public int SpotId { get; set; }

        public int? ShopId { get; set; }

        public DateTime Datetime { get; set; }

        public string IP { get; set; }

        public int? CustomerId { get; set; }

        public string Remarks_Nl { get; set; }
        public string Remarks_En { get; set; }
        public string Remarks_De { get; set; }
        public string Remarks_Fr { get; set; }
    }

    /// <summary>
    /// Unlike the insert request, this carries Id, and it has no Name, Kind or ParkingPlace; Kind
    /// and ParkingPlace are added in DiveLogForUpdate.
    /// </summary>
    public class DiveLogForUpdateRequest : IHasId<int>
    {
        public int Id { get; set; }
        
        public string Reference { get; set; }

        public string SpotReference { get; set; }

        public string Remarks { get; set; }

        public int Stars { get; set; }

        public int MetersVisible { get; set; }

        public int NrDivers { get; set; }

        public int WaterTemperature { get; set; }

        public int DepthForTemp { get; set; }

        public DateTime DateDive { get; set; }

        public string ShopReference { get; set; }

        public string Language { get; set; }

        public List<DiveLogPhotoForUpdate> Photos { get; set; }
    }

    /// <summary>
    /// Adds the resolved ids, the Kind and ParkingPlace values, request metadata and per-language
    /// remarks to the update request. Here CustomerId is a plain int, not nullable.
    /// </summary>
    public class DiveLogForUpdate : DiveLogForUpdateRequest
    {
        public int SpotId { get; set; }

        public DateTime Datetime { get; set; }

        public string IP { get; set; }

        public int CustomerId { get; set; }

        public int Kind { get; set; }

        public int ParkingPlace { get; set; }

        public int? ShopId { get; set; }

        public string Remarks_Nl { get; set; }
        public string Remarks_En { get; set; }
        public string Remarks_De { get; set; }
        public string Remarks_Fr { get; set; }
    }

    public class DiveLogFeedback : IHasId<int>
    {
        /// <summary>
        /// Serializers that honour IgnoreDataMember leave Id out, so Reference is the identifier
        /// that travels with a feedback item.
        /// </summary>
        [IgnoreDataMember]
        public int Id { get; set; }

        public string Reference { get; set; }
        
        public DateTime Created { get; set; }

        public string DiveLogReference { get; set; }

        public string Text { get; set; }

        public ProfileSmall Creator { get; set; }

    }

    public class DiveLogPhotoSmall
    {
        public string Reference { get; set; }

        public CdnImageUrls Urls { get; set; }

        /// <summary>
        /// ConvertTo copies the members that match by name. Reference is then set from
        /// CdnImageReference, which overrides any value the by-name copy put there.
        /// </summary>
        public static DiveLogPhotoSmall FromDiveLog(DiveLogPhoto diveLogPhoto)
        {
            DiveLogPhotoSmall result = diveLogPhoto.ConvertTo<DiveLogPhotoSmall>();
            result.Reference = diveLogPhoto.CdnImageReference;

            return result;
        }
    }

    public class DiveLogPhotoForSelect
    {
        public int Id { get; set; }

        /// <summary>
        /// OrmLite attribute that declares SpotId as a foreign key to the Spot table.
        /// </summary>
        [References(typeof(Spot))]
        public int SpotId { get; set; }
        
        /// <summary>
        /// The property is read from the spot_evaluation_id column and references the DiveLog
        /// table.
        /// </summary>
        [Alias("spot_evaluation_id"), References(typeof(DiveLog))]
        public int DiveLogId { get; set; }

        public string DiveLogReference { get; set; }

        /// <summary>
        /// Description and Title are read only from the _nl columns.
        /// </summary>
        [Alias("description_nl")]
        public string Description { get; set; }

        [Alias("title_nl")]
        public string Title { get; set; }

        public string CdnImageReference { get; set; }

    }
}
