/*
 * Wraps one AppointmentColorizingMode value and turns it into a localized label. Rate, Status,
 * TagGroup and Gender each have a label; any other value makes DisplayName throw
 * ArgumentOutOfRangeException. Mode is fixed at construction.
 */
using System;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

using System.Runtime.CompilerServices;
namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    public class AppointmentColorizingModeViewModel : ViewModel
    {
        public AppointmentColorizingMode Mode { get; }

        public virtual string DisplayName
        {
            get
            {
                switch (Mode)
                {
                    case AppointmentColorizingMode.Rate:
                        return "By rate".Loc();
                    case AppointmentColorizingMode.Status:
                        return "By status".Loc();
                    case AppointmentColorizingMode.TagGroup:
                        return "By tag group".Loc();
                    case AppointmentColorizingMode.Gender:
                        return "By gender".Loc();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public AppointmentColorizingModeViewModel(AppointmentColorizingMode mode)
        {
            Mode = mode;
        }
    }
}
