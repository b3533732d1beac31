/*
 * A single analytics component records gameplay events such as start of game, chapters, clicks on
 * tutorial steps, words, hints, paragraphs and rules, and end of session. Each Hellink* method
 * writes one formatted line to the Unity log at error level and returns true. The chapter name is
 * shared state: HellinkStartChapter and HellinkNextChapter set it, and HellinkEndSession reports
 * it. SetAnonymLevel must be called before Start runs for the start-game event to be logged at
 * Start. OnBeforeQuit is not a Unity message, so other code must call it to log the end of the
 * session.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Misalia.Portal;

namespace Common.analytics
{
    public class HA : MonoBehaviour
    {
        /// <summary>
        /// Only HellinkClickTuto reads this, as the gameplayID in its message; it is public so
        /// other code can set it.
        /// </summary>
        public string currentChapterType = "";
        /// <summary>
        /// Reported by HellinkEndSession; it stays "UnknownChapter" if no chapter was started
        /// before the session ends.
        /// </summary>
        private string m_ChapterName = "UnknownChapter";
        private string m_PlayerName = "";


        private static HA _instance;

        /// <summary>
        /// Lazily creates a GameObject named "HA" with the component when none is registered;
        /// AddComponent runs Awake, which also assigns _instance.
        /// </summary>
        public static HA I
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(nameof(HA)).AddComponent<HA>();
                }
                return _instance;
            }
            
        }

        void Awake()
        {
            // The instance that woke last wins, so a scene-placed HA replaces an earlier or lazily
            // created one as the value returned by I.
            _instance = this;
        }


        public Misalia.Xapi.StatementManager tu;
        
        
        public void SetPlayerName(string playerName)
        {
            m_PlayerName = playerName;
        }

         private bool m_IsWeakAnonym = false;

        public void SetAnonymLevel(bool isWeakAnonym)
        {
            m_IsWeakAnonym = isWeakAnonym;
        }


        void Start() {
            if( m_IsWeakAnonym )
                HellinkStartGame();
        }
        
        public void OnBeforeQuit()
        {
            if( m_IsWeakAnonym )
                HellinkEndSession( false );
        }

        
        public bool HellinkStartGame()
        {
            Debug.LogError($"[Analytics] Send Start Game");
            return true;
        }
        
        public bool HellinkStartChapter( string chapterName )
        {
            m_ChapterName = chapterName;
            Debug.LogError($"[Analytics] Send Start Session | Chapter: {chapterName}");
            return true;
        }
        
        public bool HellinkClickTuto( string goName, int tutoStep )
        {
            Debug.Log("currentChapterType: " + currentChapterType);
            Debug.LogError($"[Analytics] Click on Tuto step | gameplayID: {currentChapterType} | GameObjectName: {goName} | tutoStep: {tutoStep}");
            return true;
        }
        
        public bool HellinkClickOnWord( string clickedWord, bool correctWord, bool alreadyClicked)
        {
            Debug.LogError($"[Analytics] Click on Word | Clicked: {clickedWord} | Correct: {correctWord} | Already: {alreadyClicked}");
            return true;
        }

        public bool HellinkNextChapter(string currentChapterName, string nextChapterName)
        {
            // The next chapter becomes the one reported at session end; currentChapterName is only
            // logged.
            m_ChapterName = nextChapterName;
            Debug.LogError($"[Analytics] NextChapter | Current: {currentChapterName} | Next: {nextChapterName}");
            return true;
        }
        
        public bool HellinkClickOnHint( int binderIDToHint )
        {
            Debug.LogError($"[Analytics] ClickOnInt | BinderID: {binderIDToHint}");
            return true;
        }
        
        public bool HellinkClickOnParagraph( int sourceID, int binderID )
        {
            Debug.LogError($"[Analytics] ClickOnParagraph | SourceID: {sourceID} | BinderID: {binderID}");
            return true;
        }
        
        public bool HellinkClickOnRule( int ruleID, int sourceID, int paragraphID, bool success, bool majorContradiction )
        {
            Debug.LogError($"[Analytics] ClickOnRule | RuleID: {ruleID} | SourceID: {sourceID} | ParagraphID: {paragraphID} | Success: {success} | MajorContradiction: {majorContradiction}");
            return true;
        }
        
        public bool HellinkEndSession( bool quitterButton )
        {
            Debug.LogError($"[Analytics] EndSession | ChapterName: {m_ChapterName} | BoutonQuitter: {quitterButton}");
            return true;
        }
    }
}
