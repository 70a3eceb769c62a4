/*
 * Plain data classes shaped like a nested JSON reply about one dive spot. A reader goes from
 * WannaDiveJSON through WDServiceSpot, GetSpot and Response to Spot, and then into Specific for
 * the detailed attributes. Most categorical attributes are a small class holding a multi_value and
 * multi_value_lib string pair. The snake_case property names are the incoming keys as written, so
 * a serializer that binds by name would stop filling any property that is renamed. The classes
 * have no logic, and every property is a public auto-property that defaults to null or 0 when its
 * key is absent.
 */
using System.Collections.Generic;
using ServiceStack;

namespace LanreVik.Common.External
{
    /// <summary>
    /// The classes from here to SpotRate, plus Item and Item2, share one shape of two strings. Each
    /// is a separate type, so each key under Specific binds to its own class.
    /// </summary>
    public class SpotFreqWeek
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotFreqWe
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotAccess
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotAccessTime
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotAccessEasyness
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotLevel
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotCurrent
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotVisibility
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class SpotRate
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    public class Item
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds a list rather than a single pair, so one spot can carry several dive types; the list
    /// stays null if the key is missing.
    /// </summary>
    public class SpotDiveType
    {
        public List<Item> item { get; set; }
    }

    public class Item2
    {
        public string multi_value
        {
            get;
            set;
        }
        public string multi_value_lib
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same list-of-pairs shape as SpotDiveType, using Item2 for its entries.
    /// </summary>
    public class SpotDiveActivities
    {
        public List<Item2> item { get; set; }
    }

    /// <summary>
    /// Mixes pair objects with plain strings; the depths are kept as strings, so numeric use needs
    /// parsing and must handle null or non-numeric text.
    /// </summary>
    public class Specific
    {
        public SpotFreqWeek spot_freq_week { get; set; }
        public SpotFreqWe spot_freq_we { get; set; }
        public SpotAccess spot_access { get; set; }
        public SpotAccessTime spot_access_time { get; set; }
        public SpotAccessEasyness spot_access_easyness { get; set; }
        public SpotLevel spot_level { get; set; }
        public string spot_bio_interest
        {
            get;
            set;
        }
        public string spot_max_depth
        {
            get;
            set;
        }
        public string spot_average_depth
        {
            get;
            set;
        }
        public SpotCurrent spot_current { get; set; }
        public SpotVisibility spot_visibility { get; set; }
        public string spot_access_desc
        {
            get;
            set;
        }
        public SpotRate spot_rate { get; set; }
        public SpotDiveType spot_dive_type { get; set; }
        public SpotDiveActivities spot_dive_activities { get; set; }
    }

    /// <summary>
    /// Everything here is a string except gps_lat and gps_long, which are doubles. spot_id and
    /// spot_active arrive as text and are not converted here.
    /// </summary>
    public class Spot
    {
        public string spot_id
        {
            get;
            set;
        }
        public string spot_name
        {
            get;
            set;
        }
        public string spot_geopath
        {
            get;
            set;
        }
        public string spot_active
        {
            get;
            set;
        }
        public string spot_rate_base1
        {
            get;
            set;
        }
        public string parent_country
        {
            get;
            set;
        }
        public string country_geopath
        {
            get;
            set;
        }
        public string zone
        {
            get;
            set;
        }
        public string zone_geopath
        {
            get;
            set;
        }
        /// <summary>
        /// A missing coordinate leaves 0, which cannot be told apart from a real zero latitude or
        /// longitude.
        /// </summary>
        public double gps_lat
        {
            get;
            set;
        }
        public double gps_long
        {
            get;
            set;
        }
        public Specific specific { get; set; }
    }

    public class Response
    {
        public Spot spot { get; set; }
    }

    public class GetSpot
    {
        public Response response { get; set; }
    }

    /// <summary>
    /// The status and both date fields stay as raw strings; nothing here parses or checks them.
    /// </summary>
    public class WDServiceSpot
    {
        public GetSpot getSpot { get; set; }
        public string status
        {
            get;
            set;
        }
        public string date_created
        {
            get;
            set;
        }
        public string date_cache_expire
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Root object; deserializing a reply into this type fills the whole tree below it.
    /// </summary>
    public class WannaDiveJSON
    {
        public WDServiceSpot WDServiceSpot { get; set; }
    }
}
