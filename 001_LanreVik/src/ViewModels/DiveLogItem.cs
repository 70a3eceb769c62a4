/*
 * Wraps DiveLog as an IDiveLogListItem reporting the DiveLog kind.
 */
using LanreVik.DataTemplateSelectors;
using LanreVik.Models;

namespace LanreVik.ViewModels
{
    public class DiveLogItem : DiveLog, IDiveLogListItem
    {
        public DiveLogListItemKind Kind => DiveLogListItemKind.DiveLog;
    }
}
