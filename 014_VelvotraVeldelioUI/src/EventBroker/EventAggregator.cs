using System;
using System.Collections.Generic;

namespace Velvotra.Veldelio.UI.EventBroker
{
    /// <summary>
    /// Holds the application's topics, each under its name.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// The one topic of that name, made the first time; asking for it with another message
        /// type throws InvalidCastException.
        /// </summary>
        Topic<T> GetTopic<T>(string name);
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly IDictionary<string, object> topics = new Dictionary<string, object>();

        public Topic<T> GetTopic<T>(string name)
        {
            lock (topics)
            {
                object topic;
                if (!topics.TryGetValue(name, out topic))
                {
                    topic = new Topic<T>();
                    topics.Add(name, topic);
                }

                return (Topic<T>)topic;
            }
        }
    }

    /// <summary>
    /// A named channel: everything published reaches every subscriber, in subscription order, on
    /// the publishing thread.
    /// </summary>
    public class Topic<T>
    {
        private readonly List<Action<T>> subscribers = new List<Action<T>>();

        public void Subscribe(Action<T> action)
        {
            lock (subscribers)
            {
                subscribers.Add(action);
            }
        }

        public void Publish(T message)
        {
            Action<T>[] current;
            lock (subscribers)
            {
                current = subscribers.ToArray();
            }

            foreach (var subscriber in current)
            {
                subscriber(message);
            }
        }
    }

    public static class ExtensionMethodsExtensions
    {
        public static Topic<T> GetTopic<T>(this IEventAggregator aggregator, string name)
        {
            return aggregator.GetTopic<T>(name);
        }
    }
}
