/*
 * DiveLog maps onto the spot_evaluation table, and DiveLogPhoto maps onto spot_evaluation_photo. A
 * photo row points to its log through spot_evaluation_id, and it also points directly to the spot.
 * Several properties carry aliases, so their column names differ from the property names in case
 * or wording, and queries must go through the properties to get the right columns.
 */
using System;
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    [Alias("spot_evaluation")]
    public class DiveLog : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Unlike the photo class, this SpotId declares no References attribute, so no foreign key
        /// to Spot is set up from this table.
        /// </summary>
        [Alias("SpotId")]
        public int SpotId { get; set; }

        public string Name { get; set; }
        public string Remarks { get; set; }
        public int Stars { get; set; }
        public DateTime Datetime { get; set; }

        /// <summary>
        /// This alias and the similar ones below differ from the property name only in letter case.
        /// </summary>
        [Alias("Metersvisible")]
        public int MetersVisible { get; set; }

        [Alias("Nrdivers")]
        public int NrDivers { get; set; }

        [Alias("Parkingplace")]
        public int ParkingPlace { get; set; }

        public int Kind { get; set; }

        [Alias("Watertemperature")]
        public int WaterTemperature
        {
            get;
            set;
        }

        [Alias("Depthfortemp")]
        public int DepthForTemp
        {
            get;
            set;
        }

        [Alias("Datedive")]
        public DateTime DateDive
        {
            get;
            set;
        }

        public string IP
        {
            get;
            set;
        }

        /// <summary>
        /// This is a non-nullable int, so a row without a customer stores 0, while ShopId and
        /// CreatorId use nullable ints for the same situation.
        /// </summary>
        public int CustomerId
        {
            get;
            set;
        }

        /// <summary>
        /// Per-language remark columns kept next to the general Remarks field; nothing here keeps
        /// them in sync.
        /// </summary>
        [Alias("RemarksNl")]
        public string Remarks_Nl
        {
            get;
            set;
        }

        [Alias("RemarksDe")]
        public string Remarks_De
        {
            get;
            set;
        }

        [Alias("RemarksEn")]
        public string Remarks_En
        {
            get;
            set;
        }

        [Alias("RemarksFr")]
        public string Remarks_Fr
        {
            get;
            set;
        }

        [Alias("ShopId")]
        public int? ShopId
        {
            get;
            set;
        }

        /// <summary>
        /// The property is named Language, but it reads the Iso2code column.
        /// </summary>
        [Alias("Iso2code")]
        public string Language
        {
            get;
            set;
        }

        public int? CreatorId
        {
            get;
            set;
        }

        public string Reference
        {
            get;
            set;
        }

        public string CountryCode
        {
            get;
            set;
        }

        public int? TerritoryId
        {
            get;
            set;
        }
    }

    [Alias("spot_evaluation_photo")]
    public class DiveLogPhoto : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [References(typeof(Spot))]
        public int SpotId { get; set; }

        [Alias("spot_evaluation_id")]
        [References(typeof(DiveLog))]
        public int DiveLogId { get; set; }

        /// <summary>
        /// Description and Title read the _nl columns, so they return whatever text is stored
        /// there.
        /// </summary>
        [Alias("description_nl")]
        public string Description
        {
            get;
            set;
        }

        [Alias("title_nl")]
        public string Title
        {
            get;
            set;
        }

        public string CdnImageReference { get; set; }
    }
}
