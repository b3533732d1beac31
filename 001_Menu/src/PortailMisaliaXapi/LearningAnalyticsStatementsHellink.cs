/*
 * Builds xAPI statements with the TinCan library for interface presses, session start and end,
 * currency changes and game events, and returns each one to the caller; none of these methods
 * sends anything. Every public builder follows the same path: CreateAgent makes the device-based
 * actor, a CreateVerb overload makes the verb, a CreateActivity overload makes an activity whose
 * definition carries string extensions keyed by extension URIs, and CreateContext makes a context
 * with optional extensions. CreateStatement then joins them and stamps the time. Overloads are
 * chosen by argument type, so IDs taken from the TinCanUnity classes go to the TinCanUnity-typed
 * helpers and unqualified IDs go to the others. No state is kept between calls; the builders only
 * read singletons and device information.
 */
using Misalia.Portal;
using Misalia.Xapi;
using System;
using System.Collections.Generic;
using TinCan;
using UnityEngine;
using Activity = TinCan.Activity;
using Agent = TinCan.Agent;
using Context = TinCan.Context;
using Verb = TinCan.Verb;

namespace PortailMisaliaXapi
{
    /// <summary>
    /// Has only static members, and each builder returns a new TinCan.Statement rather than an
    /// instance of this class.
    /// </summary>
    public class LearningAnalyticsStatementsHellink : TinCan.Statement
    {
        /// <summary>
        /// Envoyer statement d'interaction avec un élément d'interface
        /// </summary>
        /// <param name="UIElementID">id de l'élément d'interface</param>
        /// <param name="UIElementName">nom de l'élément d'interface</param>
        public static TinCan.Statement UIEvents(string UIElementID, string UIElementName)
        {
            // The element ID and name go into activity extensions, and the context gets none, so
            // this statement carries no device, platform or language data.
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.PRESSED_VERB);
            StatementActivity activityCategory = StatementsActivityIDs.UI_ELEMENTS_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so the keys added within any one builder
            // must stay distinct.
            extensionValues.Add((StatementsExtensionIDs.UI_ELEMENT_ID_EXTENSION.uri).ToString(), UIElementID);
            extensionValues.Add((StatementsExtensionIDs.UI_ELEMENT_NAME_EXTENSION.uri).ToString(), UIElementName);
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Envoyer statement de session lancée
        /// </summary>
        public static TinCan.Statement SendStartSession()
        {
            // The activity holds only the game ID; device type, OS, platform and language go on
            // the context, along with model and name when the flag allows them.
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.START_VERB);
            StatementActivity activityCategory = StatementsActivityIDs.GAME_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            // The game ID is read from the PortalManager singleton when the statement is built, so
            // PortalManager.Instance must be non-null here or the property access throws.
            extensionValues.Add((StatementsExtensionIDs.GAME_ID_EXTENSION.uri).ToString(), PortalManager.Instance.GetGameId);
            Activity activity = CreateActivity(activityCategory, extensionValues);

            Dictionary<string, string> valuesDictionary = new Dictionary<string, string>();
            // Device type and OS are recorded on every call, with no condition.
            // SystemInfo.deviceType.ToString gives the enum member name.
            valuesDictionary.Add((StatementsExtensionIDs.DEVICE_TYPE_EXTENSION.uri).ToString(), SystemInfo.deviceType.ToString());
            valuesDictionary.Add((StatementsExtensionIDs.OS_EXTENSION.uri).ToString(), SystemInfo.operatingSystem);
            // Device model and name are added here only when IsWeakAnonym is true, as in
            // SendEndSession and HellinkStartChapter.
            if (Singleton<StatementMisaliaConnection>.Instance.IsWeakAnonym)
            {
                valuesDictionary.Add((StatementsExtensionIDs.DEVICE_MODEL_EXTENSION.uri).ToString(), SystemInfo.deviceModel);
                valuesDictionary.Add((StatementsExtensionIDs.DEVICE_NAME_EXTENSION.uri).ToString(), SystemInfo.deviceName);
            }

            // Platform and language are set after CreateContext because that helper fills only
            // extensions; both values are enum member names converted to strings.
            Context context = CreateContext(valuesDictionary);
            context.platform = Application.platform.ToString();
            context.language = Application.systemLanguage.ToString();

            return CreateStatement(agent, verb, context, activity);
        }
        /// <summary>
        /// Envoyer statement de session quittée
        /// </summary>
        public static TinCan.Statement SendEndSession()
        {
            // Builds the same payload as SendStartSession, differing only in the CLOSE verb.
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.CLOSE_VERB);
            StatementActivity activityCategory = StatementsActivityIDs.GAME_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((StatementsExtensionIDs.GAME_ID_EXTENSION.uri).ToString(), PortalManager.Instance.GetGameId);
            Activity activity = CreateActivity(activityCategory, extensionValues);


            Dictionary<string, string> valuesDictionary = new Dictionary<string, string>();
            valuesDictionary.Add((StatementsExtensionIDs.DEVICE_TYPE_EXTENSION.uri).ToString(), SystemInfo.deviceType.ToString());
            valuesDictionary.Add((StatementsExtensionIDs.OS_EXTENSION.uri).ToString(), SystemInfo.operatingSystem);
            if (Singleton<StatementMisaliaConnection>.Instance.IsWeakAnonym)
            {
                valuesDictionary.Add((StatementsExtensionIDs.DEVICE_MODEL_EXTENSION.uri).ToString(), SystemInfo.deviceModel);
                valuesDictionary.Add((StatementsExtensionIDs.DEVICE_NAME_EXTENSION.uri).ToString(), SystemInfo.deviceName);
            }

            // The context is built only after the device entries are added, because CreateContext
            // copies the dictionary entries at the time of the call.
            Context context = CreateContext(valuesDictionary);
            context.platform = Application.platform.ToString();
            context.language = Application.systemLanguage.ToString();

            return CreateStatement(agent, verb, context, activity);
        }
        /// <summary>
        /// Envoyer statement de modification d'une monnaie
        /// </summary>
        /// <param name="currencyName">id de la monnaie</param>
        /// <param name="quantity">+/- pour gagné ou perdu </param>
        /// <param name="moreInfo">on peut ajouter une plus d'information à l'id de la monnaie</param>
        /// <param name="roomId">id du court dans le terrain pour le volant</param>
        public static TinCan.Statement SendChangeVariableGotten(string currencyName, int quantity, string moreInfo = "", string roomId = "")
        {
            // The verb is picked from the sign of quantity below, while the raw signed number is
            // stored separately.
            Agent agent = CreateAgent();
            Verb verb;

            // Zero counts as a gain. A quantity of 0 gives EARN, and -3 gives LOSE while still
            // storing "-3" in the quantity extension, so the sign appears both in the verb and in
            // the value.
            if (quantity >= 0)
                verb = CreateVerb(StatementsVerbIDs.EARN_VERB);
            else
                verb = CreateVerb(StatementsVerbIDs.LOSE_VERB);

            // The suffix is joined with a hyphen, so currencyName "gold" with moreInfo "chest" is
            // recorded as "gold-chest". A null or empty moreInfo leaves the name as given.
            if (!string.IsNullOrEmpty(moreInfo))
            {
                currencyName += "-" + moreInfo;
            }
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((StatementsExtensionIDs.CURRENCY_NAME_EXTENSION.uri).ToString(), currencyName);
            extensionValues.Add((StatementsExtensionIDs.QUANTITY_EXTENSION.uri).ToString(), quantity.ToString());
            // The room key is present only when roomId is non-empty, so readers of these
            // statements must treat it as optional.
            if (!string.IsNullOrEmpty(roomId))
            {
                extensionValues.Add((StatementsExtensionIDs.ROOM_ID_EXTENSION.uri).ToString(), roomId);
            }

            Activity activity = CreateActivity(StatementsActivityIDs.CURRENCY_ACTIVITY, extensionValues);
            // The currency statement carries no context extensions; all of its data sits on the
            // activity.
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Envoyer statement de sauts de niveaux
        /// </summary>
        public static TinCan.Statement WinGoal()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Envoyer statement pour en fin de niveaux
        /// </summary>
        public static TinCan.Statement FailGoal()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }
        public static TinCan.Statement VolumeSFX()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }
        public static TinCan.Statement VolumeMusic()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        public static TinCan.Statement TryOnlineLevelConnection()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }
        public static TinCan.Statement JoinOnlineLevel()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }
        public static TinCan.Statement LeftOnlineLevel()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }
        public static TinCan.Statement EndOnlineLevel()
        {
            Debug.LogWarning("Statements non défini!");
            Agent agent = CreateAgent();
            Verb verb = new Verb();
            Activity activity = new Activity();
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        //== HELLINK STATEMENTS ==========================================================

        /// <summary>
        /// Statement Hellink - Démarrer un chapitre
        /// </summary>
        /// <param name="chapter">nom du chapitre lancé</param>
        public static TinCan.Statement HellinkStartChapter(string chapter)
        {
            // The chapter goes under the next-chapter key, the same key that HellinkNextChapter
            // uses for its target chapter, and the statement also gets the session-style device
            // context.
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.START_VERB);
            // The qualified TinCanUnity types select the TinCanUnity overload of CreateActivity,
            // while the verb still comes from the unqualified StatementsVerbIDs and the matching
            // CreateVerb overload.
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.CHAPTER_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.NEXT_CHAPTER_NAME_EXTENSION.uri).ToString(), chapter);
            Activity activity = CreateActivity(activityCategory, extensionValues);

            Dictionary<string, string> valuesDictionary = new Dictionary<string, string>();            
            // The device keys here come from the unqualified extension ID class, while the
            // activity key above comes from TinCanUnity's class, so one statement mixes keys from
            // both sets.
            valuesDictionary.Add((StatementsExtensionIDs.DEVICE_TYPE_EXTENSION.uri).ToString(), SystemInfo.deviceType.ToString());
            valuesDictionary.Add((StatementsExtensionIDs.OS_EXTENSION.uri).ToString(), SystemInfo.operatingSystem);
            // As in the session builders, device model and name are added only when IsWeakAnonym
            // is true.
            if (Singleton<StatementMisaliaConnection>.Instance.IsWeakAnonym)
            {
                valuesDictionary.Add((StatementsExtensionIDs.DEVICE_MODEL_EXTENSION.uri).ToString(), SystemInfo.deviceModel);
                valuesDictionary.Add((StatementsExtensionIDs.DEVICE_NAME_EXTENSION.uri).ToString(), SystemInfo.deviceName);
            }

            Context context = CreateContext(valuesDictionary);
            context.platform = Application.platform.ToString();
            context.language = Application.systemLanguage.ToString();

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Statement --> Choix d'un mot dans Hellink
        /// </summary>
        public static TinCan.Statement HellinkClickOnWord(string clickedWord, bool correctWord, bool alreadyClicked)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.PRESSED_VERB);
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.WORD_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.CLICKED_WORD_STRING_EXTENSION.uri).ToString(), clickedWord);
            // bool.ToString gives "True" or "False", so both flags are stored as those capitalised
            // strings.
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.CORRECT_WORD_BOOL_EXTENSION.uri).ToString(), correctWord.ToString());
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.ALREADY_CLICKED_WORD_BOOL_EXTENSION.uri).ToString(), alreadyClicked.ToString());
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Uses the same START verb and chapter category as HellinkStartChapter, but adds the
        /// current-chapter key and leaves the context without device data.
        /// </summary>
        public static TinCan.Statement HellinkNextChapter(string currentChapterName, string nextChapterName)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.START_VERB);
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.CHAPTER_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.CURRENT_CHAPTER_NAME_EXTENSION.uri).ToString(), currentChapterName);
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.NEXT_CHAPTER_NAME_EXTENSION.uri).ToString(), nextChapterName);
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// The binder ID is stored as its decimal string, so 12 becomes "12".
        /// </summary>
        public static TinCan.Statement HellinkClickOnHint(int BinderIDToHint)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.PRESSED_VERB);
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.HINT_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.BINDER_ID_EXTENSION.uri).ToString(), BinderIDToHint.ToString());
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// The source and binder IDs use the same TinCanUnity keys that HellinkClickOnRule and
        /// HellinkClickOnHint use.
        /// </summary>
        public static TinCan.Statement HellinkClickOnParagraph(int sourceID, int binderID)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.PRESSED_VERB);
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.PARAGRAPH_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.SOURCE_ID_EXTENSION.uri).ToString(), sourceID.ToString());
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.BINDER_ID_EXTENSION.uri).ToString(), binderID.ToString());
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Records five extensions: three integer IDs as decimal strings and two flags as "True" or
        /// "False".
        /// </summary>
        public static TinCan.Statement HellinkClickOnRule(int ruleID, int sourceID, int paragraphID, bool success, bool majorContradiction)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.PRESSED_VERB);
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.RULE_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.RULE_ID_EXTENSION.uri).ToString(), ruleID.ToString());
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.SOURCE_ID_EXTENSION.uri).ToString(), sourceID.ToString());
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.PARAGRAPH_ID_EXTENSION.uri).ToString(), paragraphID.ToString());
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.SUCCESS_EXTENSION.uri).ToString(), success.ToString());
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.MAJOR_CONTRADICTION_EXTENSION.uri).ToString(), majorContradiction.ToString());
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// goName goes under TinCanUnity's UI element name key, while UIEvents uses the key of the
        /// same name from the unqualified ID class. tutoStep is stored as a decimal string.
        /// </summary>
        public static TinCan.Statement HellinkClickTuto(string gameplayID, string goName, int tutoStep)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.PRESSED_VERB);
            TinCanUnity.StatementActivity activityCategory = TinCanUnity.StatementsActivityIDs.TUTORIAL_ELEMENTS_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.GAMEPLAY_ID_EXTENSION.uri).ToString(), gameplayID);
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.UI_ELEMENT_NAME_EXTENSION.uri).ToString(), goName);
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.TUTO_STEP_EXTENSION.uri).ToString(), tutoStep.ToString());
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Uses the game category and CLOSE verb as SendEndSession does, but replaces the game ID
        /// with the chapter name and the quit-button flag and adds no device context.
        /// </summary>
        public static TinCan.Statement HellinkEndSession(string m_ChapterName, bool quitterButton)
        {
            Agent agent = CreateAgent();
            Verb verb = CreateVerb(StatementsVerbIDs.CLOSE_VERB);
            // The unqualified category routes to the first CreateActivity overload, while the
            // extension keys below come from TinCanUnity's class.
            StatementActivity activityCategory = StatementsActivityIDs.GAME_ACTIVITY;
            Dictionary<string, string> extensionValues = new Dictionary<string, string>();
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.CURRENT_CHAPTER_NAME_EXTENSION.uri).ToString(), m_ChapterName);
            extensionValues.Add((TinCanUnity.StatementsExtensionIDs.QUIT_BUTTON_EXTENSION.uri).ToString(), quitterButton.ToString());            
            Activity activity = CreateActivity(activityCategory, extensionValues);
            Context context = CreateContext(null);

            return CreateStatement(agent, verb, context, activity);
        }

        /// <summary>
        /// Créé un agent pour le suivi xAPI, en fonction de l'id du device
        /// </summary>
        protected static Agent CreateAgent()
        {
            // The actor comes from the device's unique identifier, so all statements from one
            // device share one actor, whoever is playing.
            Agent agent = new Agent();
            agent.name = SystemInfo.deviceUniqueIdentifier;
            // The mbox is produced by XAPITools.NameToMail from that identifier, the "mailto:"
            // prefix and XAPIConfig.MAIL.
            agent.mbox = XAPITools.NameToMail(agent.name, "mailto:", XAPIConfig.MAIL);
            return agent;
        }

        /// <summary>
        /// Créée un verbe xAPI
        /// </summary>
        static Verb CreateVerb(StatementVerb statementVerb)
        {
            Verb verb = new Verb();
            // This overload reads .uri of Misalia.Xapi.StatementVerb; the Hellink overload below
            // reads .id.
            verb.id = statementVerb.uri;
            // The display texts are wrapped in a new LanguageMap built from the verb's display
            // dictionary.
            verb.display = new LanguageMap(statementVerb.display);
            return verb;
        }

        /// <summary>
        /// Créée un verbe xAPI HELLINK
        /// </summary>
        static Verb CreateVerb(TinCanUnity.StatementVerb statementVerb)
        {
            Verb verb = new Verb();
            verb.id = statementVerb.id;
            verb.display = new LanguageMap(statementVerb.display);
            return verb;
        }

        /// <summary>
        /// Créée une activité xAPI
        /// </summary>
        private static Activity CreateActivity(StatementActivity statementActivity, Dictionary<string, string> extensionValues)
        {
            Activity activity = new Activity();
            // activity.id keeps the Uri object, while definition.id below holds its string form,
            // so both carry the same address.
            activity.id = statementActivity.uri;
            activity.definition = new TinCan.ActivityDefinition();
            activity.definition.id = statementActivity.uri.ToString();
            // The name and description are copied into new LanguageMaps from the category's
            // definition, so each statement gets its own maps.
            activity.definition.name = new LanguageMap(statementActivity.definition.name);
            activity.definition.description = new LanguageMap(statementActivity.definition.description);
            // A null or empty dictionary leaves definition.extensions unset. Otherwise a new
            // Extensions object is filled entry by entry in the dictionary's enumeration order.
            if (extensionValues != null && extensionValues.Count > 0)
            {
                activity.definition.extensions = new TinCan.Extensions();
                foreach (KeyValuePair<string, string> item in extensionValues)
                {
                    activity.definition.extensions.Add(item.Key, item.Value);
                }
            }
            return activity;
        }

        /// <summary>
        /// Créée une activité xAPI HELLINK
        /// </summary>
        private static Activity CreateActivity(TinCanUnity.StatementActivity statementActivity, Dictionary<string, string> extensionValues)
        {
            Activity activity = new Activity();
            // Mirrors the overload above but reads .id from TinCanUnity.StatementActivity, so a
            // change to one overload usually needs the same change in the other.
            activity.id = statementActivity.id;
            activity.definition = new TinCan.ActivityDefinition();
            activity.definition.id = statementActivity.id.ToString();
            activity.definition.name = new LanguageMap(statementActivity.definition.name);
            activity.definition.description = new LanguageMap(statementActivity.definition.description);
            if (extensionValues != null && extensionValues.Count > 0)
            {
                activity.definition.extensions = new TinCan.Extensions();
                foreach (KeyValuePair<string, string> item in extensionValues)
                {
                    activity.definition.extensions.Add(item.Key, item.Value);
                }
            }
            return activity;
        }

        /// <summary>
        /// Créé un contexte
        /// </summary>
        private static Context CreateContext(Dictionary<string, string> extensionValues)
        {
            Context context = new Context();
            // Null or empty input gives a bare context. Every builder still needs a context from
            // here, because CreateStatement adds the activity to it.
            if (extensionValues != null && extensionValues.Count > 0)
            {
                context.extensions = new TinCan.Extensions();
                foreach (KeyValuePair<string, string> item in extensionValues)
                {
                    context.extensions.Add(item.Key, item.Value);
                }
            }
            return context;
        }

        /// <summary>
        /// Créée un statement
        /// </summary>
        private static TinCan.Statement CreateStatement(Agent agent, Verb verb, Context context, Activity activity)
        {
            // The activity is attached only as a context category activity, so the context passed
            // in must be non-null; every builder ensures this through CreateContext.
            TinCan.Statement statement = new TinCan.Statement();
            statement.actor = agent;
            statement.verb = verb;
            statement.context = context;
            statement.context.contextActivities.category.Add(activity);
            // DateTime.Now gives the device's local time, not UTC.
            statement.timestamp = DateTime.Now;
            return statement;
        }
    }
}
