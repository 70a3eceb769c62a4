/*
 * Rating summary that stores a count and a total and derives their average.
 */
using System;

namespace LanreVik.ServiceModel.DTO
{
    public class RatingSmall
    {
        public int Count { get; set; }
        
        public int Total { get; set; }

        /// <summary>
        /// Returns 0 when Count is 0, so the division is never reached. Otherwise it uses double
        /// division rounded to 2 decimals: Total 14 and Count 3 give 4.67.
        /// </summary>
        public double Average
        {
            get
            {
                if (Count == 0) return 0;
                else return Math.Round(((double)Total / Count), 2);
            }
        }
    }
}
