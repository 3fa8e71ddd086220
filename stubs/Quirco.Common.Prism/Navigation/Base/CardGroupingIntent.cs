// Stand-in for the Quirco Prism extensions: a titled group of navigation intents.
using System.Collections.Generic;

namespace Quirco.Common.Prism.Navigation.Base
{
    public class CardGroupingIntent : NavigationIntent
    {
        public CardGroupingIntent(string title, IEnumerable<NavigationIntent> children)
            : base(title)
        {
            foreach (var child in children)
                Children.Add(child);
        }
    }
}
