/*
 * Plain pair of start and end dates that describes a span of time.
 */
using System;

namespace Obdalor.Common.DTO;

public class TimePeriod
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
