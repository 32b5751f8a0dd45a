/*
 * Stores and restores one cloud save slot through Google Play saved games, Base64-encoding text on
 * the way up and decoding it on the way down. SaveGame and StartLoadingSavedGames only queue
 * commands; the inherited queue later runs QSaveGame or QStartLoadingSavedGames, which block
 * further calls until the matching platform event arrives and unblocks them. Results reach other
 * components as named messages: SavingGameFinished, SavedGameSuccessfullyLoaded or
 * SavedGameLoadFailed. Snapshot conflicts are settled in ActionConflict with the resolver stored
 * by the last SaveGame call.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.SocialPlatforms;
using System.Security.Cryptography;

namespace JalvoVio.Internal.RC
{
    /// <summary>
    /// Google Play saved games implementation of the ISavedGames interface.
    /// </summary>
    public class GoogleSaveGame : CloudCommandQueue, ISavedGames
    {
        public GoogleSaveGame()
        {
            
        }

        #region UtilsImplementation

        /// <summary>
        /// Mirrors the login state of the RankingCloudAdapter singleton's ranking instance, so
        /// saved games count as connected only while the ranking side is authenticated.
        /// </summary>
        public bool p_IsAuthenticated
        {
            get
            {
                return Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated;
            }


        }

        /// <summary>
        /// Platform events are handled only while the component is enabled.
        /// </summary>
        private void OnEnable()
        {
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += new System.Action<GooglePlayResult>(this.ActionAvailableGameSavesLoaded);
            GooglePlaySavedGamesManager.ActionGameSaveResult += new System.Action<GP_SpanshotLoadResult>(this.ActionGameSaveResult);
            GooglePlaySavedGamesManager.ActionGameSaveLoaded += new System.Action<GP_SpanshotLoadResult>(this.ActionGameSaveLoaded);
            GooglePlaySavedGamesManager.ActionConflict += new System.Action<GP_SnapshotConflict>(this.ActionConflict);

        }

        private void OnDisable()
        {
            // Removing a freshly built delegate works because delegates with the same target and
            // method compare equal.
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= new System.Action<GooglePlayResult>(this.ActionAvailableGameSavesLoaded);
            GooglePlaySavedGamesManager.ActionGameSaveResult -= new System.Action<GP_SpanshotLoadResult>(this.ActionGameSaveResult);
            GooglePlaySavedGamesManager.ActionGameSaveLoaded -= new System.Action<GP_SpanshotLoadResult>(this.ActionGameSaveLoaded);
            GooglePlaySavedGamesManager.ActionConflict -= new System.Action<GP_SnapshotConflict>(this.ActionConflict);
        }

        public void InternalInit()
        {
            // Reports readiness at once, without any platform call.
            SendMessage("CloudInterfaceInitialized", true);
        }

        public void StartLoadingSavedGames()
        {
            QueueMethod(CommandType.StartLoadingSavedGames);
        }

        public void SaveGame(string data, ConflictResolver conflictResolveDelegate)
        {
            QueueMethod(CommandType.SaveGame, data);
            // The resolver is read only when a conflict event arrives, so it is the one from
            // whichever SaveGame call came last, even if several saves are still queued.
            m_conflictResolver = conflictResolveDelegate;
        }

        #endregion

        protected override bool IsApiConnected()
        {
            return p_IsAuthenticated;
        }


       
        #region Private Methods

        protected override void QSaveGame(string data)
        {
            // Paired with UnblockCalls in ActionGameSaveResult once the platform answers, or in
            // the catch below when the save cannot start.
            BlockCalls();
            try
            {
                // A fixed 20 seconds (20 * 1000 ms) is recorded for every snapshot, not a measured
                // time.
                long playedTimeMs = 20 * 1000;
                string description = "Modified data at: " + DateTime.Now.ToString ("MM/dd/yyyy H:mm:ss");
                string b64Data = RankingCloudHelpers.Base64Encode(data);
                // Every save uses the same title, so all saves target the single slot named by
                // c_currentSaveName.
                GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(c_currentSaveName, description, Texture2D.blackTexture, b64Data, playedTimeMs);
            }
            catch(Exception e)
            {
                Debug.Log("Save game failed " + e.Message);
                // A throw means the platform's save result handler may never release this block,
                // so the catch releases it and reports failure itself.
                UnblockCalls();
                SendMessage("SavingGameFinished", false);
            }
            
        }

        protected override void QStartLoadingSavedGames()
        {
            // Released in ActionAvailableGameSavesLoaded when no saves exist, otherwise in
            // ActionGameSaveLoaded.
            BlockCalls();
            GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
        }

        private void ActionAvailableGameSavesLoaded(GooglePlayResult res)
        {
            // Only the first listed save is loaded. With none, calls are unblocked but no load
            // message is sent, so listeners hear nothing about an empty cloud.
            if(GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0)
            {
                GP_SnapshotMeta meta = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
                GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(meta.Title);
            }
            else
            {
                UnblockCalls();
            }
            
        }

        private void ActionGameSaveLoaded(GP_SpanshotLoadResult result) 
        {
            if(result.IsSucceeded) 
            {
                try
                {
                    // Malformed stored text makes decoding throw, which is reported as
                    // SavedGameLoadFailed instead of propagating.
                    string decoded = RankingCloudHelpers.Base64Decode(result.Snapshot.stringData);
                    Debug.Log("Game state loaded: " + result.Snapshot.stringData);
                    SendMessage("SavedGameSuccessfullyLoaded", decoded );
                }
                catch(Exception e)
                {
                    Debug.LogWarning("load game data corrupted " + e.Message);
                    SendMessage("SavedGameLoadFailed");
                }
            }
            else
            {
                Debug.LogWarning("Cannot load gamestate " + result.Message);
                SendMessage("SavedGameLoadFailed");
            }
            // Reached on every path (success, bad data or platform failure), after the message has
            // gone out.
            UnblockCalls();
        }

        private void ActionGameSaveResult(GP_SpanshotLoadResult result) 
        {

            if(result.IsSucceeded) 
            {
                Debug.Log("Games Saved: " + result.Snapshot.meta.Title + " DATA :: " + result.Snapshot.stringData);
            }
            else
            {
                Debug.Log("Games Save Failed");
            }
            UnblockCalls();
            SendMessage("SavingGameFinished", result.IsSucceeded);
        }

        private void ActionConflict(GP_SnapshotConflict result)
        {
            Debug.Log("Conflict Detected: ");

            GP_Snapshot s1 = result.Snapshot;
            GP_Snapshot s2 = result.ConflictingSnapshot;

            // s1 counts as newer unless its LastModifiedTimestamp is strictly smaller. For
            // example, stamps 100 and 200 make s2 newer, and equal stamps keep s1.
            GP_Snapshot newer = s1;
            GP_Snapshot older = s2;
            string sNewer = null;
            string sOlder = null;

            if(s1.meta.LastModifiedTimestamp < s2.meta.LastModifiedTimestamp)
            {
                newer = s2;
                older = s1;
            }
            
            // Each side is decoded separately so one corrupt snapshot cannot stop the other from
            // being used; a failed decode leaves its string null.
            try
            {
                sNewer = RankingCloudHelpers.Base64Decode(newer.stringData);
            }
            catch(Exception e)
            {
                Debug.LogWarning("Conflict Error, cannot decode newer snapshot data " + e.Message);
            }

            try
            {
                sOlder = RankingCloudHelpers.Base64Decode(older.stringData);
            }
            catch(Exception e)
            {
                Debug.LogWarning("Conflict Error, cannot decode older snapshot data " + e.Message);
            }
            

            // Fallback order: the resolver gets both decoded values (newer first); otherwise the
            // newer data alone is kept; otherwise the older data is copied into the newer
            // snapshot. If neither decodes, newer is resolved with its data untouched.
            if(m_conflictResolver != null && sNewer != null && sOlder !=null)
            {
                newer.stringData = RankingCloudHelpers.Base64Encode(m_conflictResolver(sNewer, sOlder));
            }
            else if(sNewer != null)
            {
                Debug.LogWarning("Resolving problem : conflict resolver == null ? " + (m_conflictResolver == null) + " older snapshot is null ? " + (sOlder == null));
                newer.stringData = RankingCloudHelpers.Base64Encode(sNewer);
            }
            else if(sOlder != null)
            {
                Debug.LogWarning("Resolving problem : conflict resolver == null ? " + (m_conflictResolver == null) + " newer snapshot is null ? " + (sNewer == null));
                newer.stringData = RankingCloudHelpers.Base64Encode(sOlder);
            }
            
            // Every path resolves with the newer snapshot carrying the chosen data.
            result.Resolve(newer);
        }

        #endregion

        #region Data

        private ConflictResolver m_conflictResolver;

        /// <summary>
        /// Title of the only slot written here; loading instead takes the first listed save,
        /// whatever its title.
        /// </summary>
        private static string c_currentSaveName = "SaveGame";

        #endregion
    }
}
