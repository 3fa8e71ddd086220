// Stand-in for Prism.Core 6 (Prism.Events): identifies one subscription.
using System;

namespace Prism.Events
{
    /// <summary>
    /// This token is not IDisposable, unlike Prism's, so disposing it cannot end a subscription.
    /// </summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid _token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other)
        {
            return other != null && _token == other._token;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return _token.GetHashCode();
        }
    }
}
