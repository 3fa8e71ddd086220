/*
 * Prism event carrying the changed room type cyclic cleaning view model.
 */
using Prism.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class RoomTypeCyclicCleaningChanged : PubSubEvent<RoomTypeCyclicCleaningViewModel> { }
}
