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

        public HyperlinkElement(HyperlinkUri uri, string text)
        {
            Uri = uri;
            Text = text;
        }

        public HyperlinkUri Uri { get; }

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
