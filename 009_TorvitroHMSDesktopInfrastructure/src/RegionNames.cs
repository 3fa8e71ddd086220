/*
 * Holds string constants naming the shell regions that views are placed into. Each value equals
 * its constant's name, so code can refer to a region through these fields instead of repeating
 * string literals.
 */
namespace Torvitro.HMS.Desktop.Infrastructure
{
    public class RegionNames
    {
        public const string MainNavigationRegion = "MainNavigationRegion";
        public const string MainContentRegion = "MainContentRegion";
        public const string BottomRightRegion = "BottomRightRegion";
        public const string BusyIndicatorRegion = "BusyIndicatorRegion";
        public const string BusyBlockingIndicatorRegion = "BusyBlockingIndicatorRegion";
        public const string StatusBarRegion = "StatusBarRegion";
        public const string DialogProgressRegion = "DialogProgressRegion";
        public const string TopRightRegion = "TopRightRegion";
        public const string ModalDialogRegion = "ModalDialogRegion";
        public const string LogoViewRegion = "LogoViewRegion";
        public const string LockRegion = "LockRegion";
    }
}
