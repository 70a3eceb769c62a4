/*
 * Choices of reporting period, from Today through LastYear, plus Custom.
 */
namespace Obdalor.Common;

public enum PeriodType
{
    Today,
    Yesterday,
    ThisWeek,
    LastWeek,
    ThisMonth,
    LastMonth,
    ThisQuarter,
    LastQuarter,
    ThisYear,
    LastYear,
    Custom
}
