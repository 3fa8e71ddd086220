/*
 * Wraps a repair request for display on a room's timeline and offers a localized link built from
 * the request's id.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    /// <summary>
    /// Repair request shown on a room's timeline; its link opens the request card.
    /// </summary>
    public class RepairRequestInfoViewModel
        : ContextAwareViewModel<RepairRequest>
    {
        private HyperlinkElement _hyperlink;

        public HyperlinkElement Hyperlink
        {
            // The link is made on the first read from the id of the model at that moment and then
            // kept, so it is not rebuilt if Model changes afterwards.
            get { return _hyperlink ??
                    (_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenOrCreateRepairRequest(Model.Id)),
                        "Out of Order request".Loc())); }
        }

        public RepairRequestInfoViewModel(RepairRequest model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }
    }
}
