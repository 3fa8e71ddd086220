// Stand-in for the Quirco Prism extensions: a link shown as text that opens an in-program place
// through the registered hyperlink manager.
using CommonServiceLocator;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Prism.Navigation.Links;

namespace Quirco.Common.Prism.Navigation
{
    public class HyperlinkElement
    {
        private DelegateCommand _cmdNavigate;

        /// <summary>
        /// A link with no text of its own, for running its navigation.
        /// </summary>
        public HyperlinkElement(HyperlinkUri uri)
            : this(uri, null)
        {
        }

        public HyperlinkElement(HyperlinkUri uri, string text)
        {
            Uri = uri;
            Text = text;
        }

        public HyperlinkElement(HyperlinkUri uri, string text, string toolTip)
            : this(uri, text)
        {
            ToolTip = toolTip;
        }

        public HyperlinkUri Uri { get; }

        /// <summary>
        /// Text shown when the pointer rests on the link, or null.
        /// </summary>
        public string ToolTip { get; }

        public string Text { get; }

        public DelegateCommand CmdNavigate => _cmdNavigate ?? (_cmdNavigate = new DelegateCommand(
            () => ServiceLocator.Current.GetInstance<IHyperlinkManager>().Navigate(Uri),
            () => Uri != null));

        public override string ToString()
        {
            return Text;
        }
    }
}
