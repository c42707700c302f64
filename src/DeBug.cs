using UnityEngine;

namespace CommonWorkFlow
{
    /// <summary>
    /// The game's log.
    /// </summary>
    public static class DeBug
    {
        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
