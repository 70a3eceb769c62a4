// Stand-in for MAUI 8's public MessagingCenter: MAUI 10 keeps its MessagingCenter internal, so the
// app's calls (Send, Subscribe, Instance) reach this public one, in the same namespace.
// Subscribers are held weakly: a page or view model that is collected stops receiving messages
// without unsubscribing, and its callbacks go with it.
using System.Runtime.CompilerServices;

namespace Microsoft.Maui.Controls
{
    public interface IMessagingCenter
    {
        void Send<TSender>(TSender sender, string message) where TSender : class;
        void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class;
    }

    public class MessagingCenter : IMessagingCenter
    {
        public static IMessagingCenter Instance { get; } = new MessagingCenter();

        // A message reaches a subscription when the name, the sender type and the argument type
        // (null for none) all match, and the sender is the given source, if one was given.
        sealed class Subscription
        {
            public string Message;
            public Type SenderType;
            public Type ArgsType;
            public WeakReference<object> Source;
            public Action<object, object> Callback;
        }

        // Keyed by the subscriber itself: the table does not keep a subscriber alive, and its
        // subscriptions are dropped with it.
        readonly ConditionalWeakTable<object, List<Subscription>> subscriptions = new ConditionalWeakTable<object, List<Subscription>>();
        readonly object gate = new object();

        public static void Send<TSender>(TSender sender, string message) where TSender : class
            => Instance.Send(sender, message);

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
            => Instance.Subscribe(subscriber, message, callback, source);

        void IMessagingCenter.Send<TSender>(TSender sender, string message)
            => Deliver(sender, message, typeof(TSender), null, null);

        void IMessagingCenter.Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source)
            => Add(subscriber, message, typeof(TSender), null, source, (s, a) => callback((TSender)s));

        void Add(object subscriber, string message, Type senderType, Type argsType, object source, Action<object, object> callback)
        {
            ArgumentNullException.ThrowIfNull(subscriber);
            ArgumentNullException.ThrowIfNull(callback);

            lock (gate)
            {
                subscriptions.GetOrCreateValue(subscriber).Add(new Subscription
                {
                    Message = message,
                    SenderType = senderType,
                    ArgsType = argsType,
                    Source = source == null ? null : new WeakReference<object>(source),
                    Callback = callback
                });
            }
        }

        void Deliver(object sender, string message, Type senderType, Type argsType, object args)
        {
            ArgumentNullException.ThrowIfNull(sender);

            // Callbacks run outside the lock on a copy, so a callback may subscribe or unsubscribe.
            var callbacks = new List<Action<object, object>>();
            lock (gate)
            {
                foreach (var entry in subscriptions)
                {
                    foreach (var subscription in entry.Value)
                    {
                        if (subscription.Message != message || subscription.SenderType != senderType || subscription.ArgsType != argsType)
                        {
                            continue;
                        }
                        if (subscription.Source != null && (!subscription.Source.TryGetTarget(out var source) || !ReferenceEquals(source, sender)))
                        {
                            continue;
                        }
                        callbacks.Add(subscription.Callback);
                    }
                }
            }

            foreach (var callback in callbacks)
            {
                callback(sender, args);
            }
        }
    }
}
