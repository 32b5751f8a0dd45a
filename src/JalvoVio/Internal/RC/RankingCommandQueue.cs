/*
 * Throttles calls to a ranking service by turning requests into queued commands, dispatched one at
 * a time by a coroutine that ticks about every 0.1 real seconds. Each command costs one or two
 * tokens from a table built in the constructor. A command leaves the queue only when its cost fits
 * under MAX_QUOTES_PER_SEC, and the cost is returned REUSE_QUOTE_AFTER seconds after dispatch.
 * Subclasses supply the Q* methods that do the platform work and call QueueMethod to request it.
 * The queues are created in Awake, so QueueMethod must not run before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalvoVio.Internal.RC
{
    /// <summary>
    /// Ranking command queue.
    /// Removes complexity of quota limit calls from top layer and makes ranking implementations more simple
    /// </summary>
    public abstract class RankingCommandQueue : MonoBehaviour
    {
        #region API

        protected enum CommandType { Login, ReportScore, UpdateRankings, ShowLeaderboards, ShowAchievements, AchievementIncrement, AchievementUnlock, AchievementReveal, LoadAchievements, UpdateRanking, LogOut }

        protected RankingCommandQueue()
        {
            // Every CommandType has an entry here; a type left out would throw
            // KeyNotFoundException in CheckQuotes or CallMethodFromQueue.
            Dictionary<CommandType, int> t = new Dictionary<CommandType, int>();
            t.Add(CommandType.Login, 1);
            t.Add(CommandType.LogOut, 1);
            t.Add(CommandType.ReportScore, 2);
            t.Add(CommandType.UpdateRankings, 1);
            t.Add(CommandType.ShowLeaderboards, 1);
            t.Add(CommandType.ShowAchievements, 1);
            t.Add(CommandType.AchievementIncrement, 2);
            t.Add(CommandType.AchievementUnlock, 2);
            t.Add(CommandType.AchievementReveal, 2);
            t.Add(CommandType.LoadAchievements, 1);
            t.Add(CommandType.UpdateRanking, 1);

            m_quotesCost = t;
        }

        protected abstract void QConnect();

        protected abstract void QDisconnect();

        protected abstract void QSubmitScore(string leaderboardId, long scores);

        protected abstract void QShowLeaderboard(string leaderboardId);

        protected abstract void QShowLeaderboardsUI();

        protected abstract void QUpdateRankings();

        protected abstract void QUpdateRanking(string leaderboardId);

        protected abstract void QShowAchievements();

        protected abstract void QAchievementIncrement(string achievementId, int numSteps);

        protected abstract void QAchievementUnlock(string achievementId);

        protected abstract void QAchievementReveal(string achievementId);

        protected abstract void QLoadAchievements();

        protected abstract bool IsApiConnected();

        #endregion
        private void Awake()
        {
            m_methodQueued = new Queue<MethodInfo>();
            m_invokedInfo = new Queue<MethodInvokedInfo>();

            // This single coroutine drives the whole queue.
            StartCoroutine(RankingUpdate());
        }

        private IEnumerator RankingUpdate()
        {
            while (true)
            {
                // Each tick returns at most one cost and then dispatches at most one command, in
                // that order.
                CheckQuotes();

                if (m_methodQueued.Count > 0)
                {
                    CallMethodFromQueue();
                }

                // Unscaled time keeps the queue moving while Time.timeScale is 0.
                yield return  StartCoroutine(WaitForRealSeconds(0.1f));
            }
        }

        private IEnumerator WaitForRealSeconds(float sec)
        {
            float t = 0.0f;

            // t counts progress as a fraction of sec. For example, frames of 0.03 s add 0.3 each,
            // so the wait ends after the fourth frame (t = 1.2).
            while(t < 1.0f)
            {
                yield return 0;
                t += Time.unscaledDeltaTime / sec; 
            }

            
        }
            
        protected void OnEnable()
        {
            
        }

        protected void OnDisable()
        {
        }

        /// <summary>
        /// A cost is returned 1.2 s after its dispatch, one entry per tick, connected or not, so
        /// a Login queued after the connection drops still gets its tokens.
        /// </summary>
        private void CheckQuotes()
        {
            if (m_invokedInfo.Count > 0)
            {
                MethodInvokedInfo m = m_invokedInfo.Peek();

                // Only the oldest dispatch is checked; entries are queued in dispatch order, so a
                // later one cannot expire first.
                if (Time.unscaledTime > m.m_invokeTime + REUSE_QUOTE_AFTER)
                {
                    m_invokedInfo.Dequeue();
                    m_usingQuotes -= m_quotesCost[m.m_type];
                }
            }
        }

        private void CallMethodFromQueue()
        {
            MethodInfo m = m_methodQueued.Peek();

            // Strict less-than caps tokens in use at 4. With 3 in use, a 2-token ReportScore gives
            // 5, which is not below 5, so it waits. The waiting head blocks everything behind it,
            // which keeps commands in order.
            if (m_usingQuotes + m_quotesCost[m.m_type] < MAX_QUOTES_PER_SEC)
            {
                m_methodQueued.Dequeue();
                // The cost is charged and timestamped before the call, so a Q* method that throws
                // still holds its tokens for 1.2 s.
                m_usingQuotes += m_quotesCost[m.m_type];
                m_invokedInfo.Enqueue(new MethodInvokedInfo() { m_type = m.m_type, m_invokeTime = Time.unscaledTime });

                Debug.Log("Invoked " + m.m_type + " on time " + Time.unscaledTime);

                switch (m.m_type)
                {
                    case CommandType.Login:
                        QConnect();
                        break;
                    case CommandType.ReportScore:
                        // Parameters travel as strings; long.Parse throws FormatException on text
                        // that is not a whole number, after the command has already left the
                        // queue.
                        QSubmitScore(m.m_params[0], long.Parse(m.m_params[1]));
                        break;
                    case CommandType.ShowLeaderboards:
                        // A null first parameter selects the general leaderboards screen; a name
                        // selects one leaderboard.
                        if (m.m_params[0] == null)
                            QShowLeaderboardsUI();
                        else QShowLeaderboard(m.m_params[0]);
                        break;
                    case CommandType.UpdateRankings:

                        QUpdateRankings();
                        break;
                    case CommandType.ShowAchievements:

                        QShowAchievements();
                        break;
                    case CommandType.AchievementIncrement:

                        QAchievementIncrement(m.m_params[0], int.Parse(m.m_params[1]));
                        break;
                    case CommandType.AchievementReveal:

                        QAchievementReveal(m.m_params[0]);
                        break;
                    case CommandType.AchievementUnlock:

                        QAchievementUnlock(m.m_params[0]);
                        break;
                    case CommandType.LoadAchievements:

                        QLoadAchievements();
                        break;
                    case CommandType.UpdateRanking:

                        QUpdateRanking(m.m_params[0]);
                        break;
                    case CommandType.LogOut:

                        QDisconnect();
                        break;
                }
            }
        }

        protected void QueueMethod(CommandType command, string param1 = null, string param2 = null, string param3 = null)
        {
            // The list always has three slots, with unused ones null, so reading m_params[0] and
            // m_params[1] never goes out of range.
            m_methodQueued.Enqueue(new MethodInfo() { m_type = command, m_params = new List<string> { param1, param2, param3 } });
        }

        #region Structs

        readonly private Dictionary<CommandType, int> m_quotesCost;

        Queue<MethodInfo> m_methodQueued;

        //holds amount of tokens used by already called methods 
        Queue<MethodInvokedInfo> m_invokedInfo;

        //actual amount of used quotes. Max is MAX_QUOTES_PER_SEC
        private int m_usingQuotes = 0;

        /// <summary>
        /// Tokens in use plus a new command's cost must stay strictly below this.
        /// </summary>
        private const int MAX_QUOTES_PER_SEC = 5;

        // time before freezing some tokens automatically. Implementation specific
        private const float REUSE_QUOTE_AFTER = 1.2f;

        /// <summary>
        /// A pending command whose parameters are positional, e.g. ReportScore takes the
        /// leaderboard id and then the score.
        /// </summary>
        private struct MethodInfo {
            public CommandType m_type;
            public List<string> m_params;
        }

        /// <summary>
        /// A dispatch record, used to return its cost once REUSE_QUOTE_AFTER has passed.
        /// </summary>
        private struct MethodInvokedInfo {
            public CommandType m_type;
            public float m_invokeTime;
        }

        #endregion
        
       

        

        

        

        
    }
}
