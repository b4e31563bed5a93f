// Stand-in for the outside library Easy.MessageHub (not served here): a hub that hands each
// published message to every subscriber of its type, in the order they subscribed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Easy.MessageHub
{
    public interface IMessageHub
    {
        Guid Subscribe<T>(Action<T> action);

        void Publish<T>(T message);
    }

    public class MessageHub : IMessageHub
    {
        private readonly List<(Guid Token, Type Type, Action<object> Action)> _subscriptions = new();

        public Guid Subscribe<T>(Action<T> action)
        {
            var token = Guid.NewGuid();
            lock (_subscriptions)
                _subscriptions.Add((token, typeof(T), message => action((T)message)));
            return token;
        }

        /// <summary>
        /// Every subscriber gets the message even when an earlier one throws: a subscriber's failure
        /// is written to the trace and does not reach the publisher.
        /// </summary>
        public void Publish<T>(T message)
        {
            List<Action<object>> handlers;
            lock (_subscriptions)
                handlers = _subscriptions.Where(s => s.Type.IsAssignableFrom(typeof(T))).Select(s => s.Action).ToList();

            foreach (var handler in handlers)
            {
                try
                {
                    handler(message);
                }
                catch (Exception e)
                {
                    Trace.TraceError($"A subscriber of {typeof(T).Name} failed: {e}");
                }
            }
        }
    }
}
