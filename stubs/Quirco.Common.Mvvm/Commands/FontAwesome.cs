// Stand-in for the Quirco MVVM framework: glyphs of the icon font that command icons are drawn
// with.
namespace Quirco.Common.Mvvm.Commands
{
    public static class FontAwesome
    {
        public const string Key = "\uF084";
        public const string Download = "\uF019";
        public const string Upload = "\uF093";
    }
}
