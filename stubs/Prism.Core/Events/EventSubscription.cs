// Stand-in for Prism.Core 6 (Prism.Events): one subscriber of an event. A subscriber that is not
// kept alive is held weakly: once its target is collected the subscription drops out.
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    internal sealed class EventSubscription
    {
        private readonly Delegate _strong;
        private readonly WeakReference _weakTarget;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;
        private readonly Delegate _filter;
        private readonly ThreadOption _threadOption;

        public EventSubscription(Delegate action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Delegate filter)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (keepSubscriberReferenceAlive || action.Target == null)
            {
                _strong = action;
            }
            else
            {
                _weakTarget = new WeakReference(action.Target);
                _method = action.GetMethodInfo();
                _delegateType = action.GetType();
            }
            _filter = filter;
            _threadOption = threadOption;
            Token = new SubscriptionToken();
        }

        public SubscriptionToken Token { get; }

        /// <summary>The live handler, or null once a weakly held target has been collected.</summary>
        public Delegate GetAction()
        {
            if (_strong != null)
                return _strong;
            var target = _weakTarget.Target;
            return target == null ? null : _method.CreateDelegate(_delegateType, target);
        }

        public void Invoke(Delegate action, object[] args, SynchronizationContext syncContext)
        {
            if (_filter != null && !(bool)_filter.DynamicInvoke(args))
                return;
            switch (_threadOption)
            {
                // With no synchronization context this stub falls through and runs on the
                // publisher thread, unlike Prism, which throws InvalidOperationException when such
                // a subscriber subscribes.
                case ThreadOption.UIThread when syncContext != null:
                    syncContext.Post(_ => action.DynamicInvoke(args), null);
                    break;
                case ThreadOption.BackgroundThread:
                    Task.Run(() => action.DynamicInvoke(args));
                    break;
                default:
                    action.DynamicInvoke(args);
                    break;
            }
        }
    }
}
