// Stand-in for the Quirco common library: an in-program link ("hms://handler/method?parameters"),
// opened by the desktop's hyperlink manager.
using System;

namespace Quirco.Common.Entities
{
    public class HyperlinkUri : Uri
    {
        public const string cTorvitroUriScheme = "hms";

        public HyperlinkUri(string uriString)
            : base(uriString)
        {
        }
    }
}
