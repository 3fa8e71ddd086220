// Stand-in for the Quirco Prism extensions: a titled group of navigation intents.
using System.Collections.Generic;

namespace Quirco.Common.Prism.Navigation.Base
{
    public class CardGroupingIntent : NavigationIntent
    {
        public CardGroupingIntent(string title, IEnumerable<NavigationIntent> children)
            : base(title)
        {
            // Children left out (null, for example a card the user may not open) are skipped.
            foreach (var child in children)
                if (child != null)
                    Children.Add(child);
        }
    }
}
