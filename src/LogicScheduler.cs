using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CommonWorkFlow
{
    /// <summary>
    /// Runs each action once, a delay of game time after it was scheduled under its key; a key is
    /// held by one action at a time, and an action may schedule its own key again.
    /// </summary>
    public class LogicScheduler
    {
        class Entry
        {
            public Action action;
            public float time;
        }

        Dictionary<string, Entry> m_Entries = new Dictionary<string, Entry>();

        public void Schedule(Action action, float seconds, string key)
        {
            m_Entries[key] = new Entry { action = action, time = seconds };
        }

        public void UnSchedule(string key)
        {
            m_Entries.Remove(key);
        }

        /// <summary>
        /// Once a frame.
        /// </summary>
        public void Update()
        {
            foreach (KeyValuePair<string, Entry> pair in m_Entries.ToList())
            {
                pair.Value.time -= Time.deltaTime;
                if (pair.Value.time <= 0 && m_Entries.TryGetValue(pair.Key, out Entry current) && current == pair.Value)
                {
                    m_Entries.Remove(pair.Key);
                    pair.Value.action();
                }
            }
        }
    }
}
