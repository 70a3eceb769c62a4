/*
 * Wraps Partner as an IDiveLogListItem reporting the Partner kind.
 */
using LanreVik.DataTemplateSelectors;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.ViewModels
{
    public class PartnerItem : Partner, IDiveLogListItem
    {
        public DiveLogListItemKind Kind => DiveLogListItemKind.Partner;
    }
}
