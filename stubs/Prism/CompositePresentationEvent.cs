// Stand-in for Prism 2 (Microsoft.Practices.Composite): an event whose subscriptions are kept by token.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Events
{
    public class SubscriptionToken
    {
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    public class CompositePresentationEvent<TPayload>
    {
        private readonly Dictionary<SubscriptionToken, Action<TPayload>> _Subscriptions = new Dictionary<SubscriptionToken, Action<TPayload>>();

        /// <summary>
        /// This stub keeps a strong reference to the action, whereas Prism by default holds it
        /// weakly.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            var token = new SubscriptionToken();
            lock (_Subscriptions)
                _Subscriptions.Add(token, action);
            return token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_Subscriptions)
                _Subscriptions.Remove(token);
        }
    }
}
