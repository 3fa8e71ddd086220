/*
 * A colorizing mode tied to one tag group; its display name is the group's own name.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine {
    public class TagGroupAppointmentColorizingModeViewModel : AppointmentColorizingModeViewModel {
        public TagGroupViewModel TagGroup { get; }
        public override string DisplayName => TagGroup.DisplayName;

        public TagGroupAppointmentColorizingModeViewModel(AppointmentColorizingMode mode, TagGroupViewModel tagGroup) : base(mode) {
            TagGroup = tagGroup;
        }
    }
}
