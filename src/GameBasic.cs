using System;
using UnityEngine;

namespace GameBasic
{
    /// <summary>
    /// Runs its action delay seconds after Start, then every interval seconds while interval is above
    /// 0; the owner calls Update once a frame.
    /// </summary>
    public class TimedAction
    {
        public float interval;

        Action m_Action;
        float m_Delay;
        float m_Time;
        float m_Next;
        bool m_Running;

        public TimedAction(Action action, float delay, float interval)
        {
            m_Action = action;
            m_Delay = delay;
            this.interval = interval;
        }

        public void Start()
        {
            m_Time = 0;
            m_Next = m_Delay;
            m_Running = true;
        }

        public void Update()
        {
            if (!m_Running)
            {
                return;
            }
            m_Time += Time.deltaTime;
            if (m_Time < m_Next)
            {
                return;
            }
            if (interval > 0)
            {
                m_Next += interval;
            }
            else
            {
                m_Running = false;
            }
            m_Action();
        }
    }

    public static class TimeOut
    {
        /// <summary>
        /// Now at UTC+8
        /// </summary>
        public static DateTime GetNowChinaTime()
        {
            return DateTime.UtcNow.AddHours(8);
        }
    }
}
