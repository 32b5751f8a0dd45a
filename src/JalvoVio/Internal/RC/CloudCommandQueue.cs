using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalvoVio.Internal.RC
{
    /// <summary>
    /// Saved-games command queue: commands run one at a time, in order, while the API is connected
    /// and no earlier command still waits for its platform answer (BlockCalls/UnblockCalls).
    /// </summary>
    public abstract class CloudCommandQueue : MonoBehaviour
    {
        protected enum CommandType { StartLoadingSavedGames, SaveGame }

        protected abstract void QStartLoadingSavedGames();

        protected abstract void QSaveGame(string data);

        protected abstract bool IsApiConnected();

        private void Awake()
        {
            // The queue is created here, so QueueMethod must not be called before Awake.
            m_methodQueued = new Queue<MethodInfo>();

            StartCoroutine(CloudUpdate());
        }

        /// <summary>
        /// Checks the queue once a frame; commands wait while blocked or disconnected.
        /// </summary>
        private IEnumerator CloudUpdate()
        {
            while (true)
            {
                if (!m_blocked && m_methodQueued.Count > 0 && IsApiConnected())
                {
                    CallMethodFromQueue();
                }

                yield return null;
            }
        }

        private void CallMethodFromQueue()
        {
            MethodInfo m = m_methodQueued.Dequeue();

            switch (m.m_type)
            {
                case CommandType.StartLoadingSavedGames:
                    QStartLoadingSavedGames();
                    break;
                case CommandType.SaveGame:
                    QSaveGame(m.m_param);
                    break;
            }
        }

        protected void QueueMethod(CommandType command, string param = null)
        {
            m_methodQueued.Enqueue(new MethodInfo() { m_type = command, m_param = param });
        }

        /// <summary>
        /// Holds the queue until UnblockCalls, while a platform call is in flight.
        /// </summary>
        protected void BlockCalls()
        {
            m_blocked = true;
        }

        protected void UnblockCalls()
        {
            m_blocked = false;
        }

        #region Structs

        Queue<MethodInfo> m_methodQueued;

        private bool m_blocked;

        private struct MethodInfo {
            public CommandType m_type;
            public string m_param;
        }

        #endregion
    }
}
