// Stands in for the PubSub package's Hub (Hub.Default.Subscribe / Publish): an in-process hub
// that hands each published object to every subscriber whose type it is.
using System;
using System.Collections.Generic;

namespace PubSub
{
    public class Hub
    {
        public static Hub Default { get; } = new Hub();

        private readonly object gate = new object();
        private readonly List<KeyValuePair<Type, Action<object>>> handlers = new List<KeyValuePair<Type, Action<object>>>();

        public void Subscribe<T>(Action<T> handler)
        {
            lock (gate)
            {
                handlers.Add(new KeyValuePair<Type, Action<object>>(typeof(T), o => handler((T)o)));
            }
        }

        public void Publish<T>(T data)
        {
            var type = data?.GetType() ?? typeof(T);
            List<KeyValuePair<Type, Action<object>>> current;
            lock (gate)
            {
                current = new List<KeyValuePair<Type, Action<object>>>(handlers);
            }
            foreach (var h in current)
            {
                if (h.Key.IsAssignableFrom(type))
                    h.Value(data);
            }
        }
    }
}
