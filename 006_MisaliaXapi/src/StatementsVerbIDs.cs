/*
 * Holds shared static xAPI verbs used to build statements. Each verb is an identifying URI plus a
 * display map from language tag to a past-tense label in English and French. xAPI identifies a
 * verb by its URI, so the labels only serve readers, and changing a URI changes which verb stores
 * record. The fields are mutable statics shared by every caller.
 */
namespace Misalia.Xapi
{
    public class StatementsVerbIDs
    {
        /// <summary>
        /// Activity-stream URIs end in the base verb, such as accept, while the labels here are
        /// past tense.
        /// </summary>
        public static StatementVerb ACCEPTED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/accept"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "accepted" }, { "fr", "a accepté" } }
        };

        /// <summary>
        /// Records that the actor reached or opened something.
        /// </summary>
        public static StatementVerb ACCESS_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/access"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "accessed" }, { "fr", "a accédé" } }
        };

        /// <summary>
        /// Counterpart of REMOVE_VERB in the same vocabulary.
        /// </summary>
        public static StatementVerb ADD_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/add"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "added" }, { "fr", "a ajouté" } }
        };

        /// <summary>
        /// Queries filtering on answered must use this exact URI, since other vocabularies define
        /// their own answered verb.
        /// </summary>
        public static StatementVerb ANSWERED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/answered"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "answered" }, { "fr", "a répondu" } }
        };


        /// <summary>
        /// Records that the actor closed something.
        /// </summary>
        public static StatementVerb CLOSE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/close"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "closed" }, { "fr", "a fermé" } }
        };

        /// <summary>
        /// Counterpart of DELETE_VERB, both from the activity-stream vocabulary.
        /// </summary>
        public static StatementVerb CREATE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/create"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "created" }, { "fr", "a créé" } }
        };

        public static StatementVerb DELETE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/delete"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "deleted" }, { "fr", "a supprimé" } }
        };

        /// <summary>
        /// Comes from the same vocabulary as SELECT_VERB, which it pairs with.
        /// </summary>
        public static StatementVerb DISCARDED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://id.tincanapi.com/verb/discarded"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "discarded" }, { "fr", "a désélectionné" } }
        };

        /// <summary>
        /// Shares its French label with WIN_VERB, so only the URI tells them apart in French
        /// displays.
        /// </summary>
        public static StatementVerb EARN_VERB = new StatementVerb
        {
            uri = new System.Uri("http://id.tincanapi.com/verb/earned"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "earned" }, { "fr", "a gagné" } }
        };

        /// <summary>
        /// Counterpart of WIN_VERB in the same vocabulary.
        /// </summary>
        public static StatementVerb LOSE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/lose"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "lost" }, { "fr", "a perdu" } }
        };

        /// <summary>
        /// Pairs with RESUMED_VERB, and both come from the same vocabulary.
        /// </summary>
        public static StatementVerb PAUSE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://id.tincanapi.com/verb/paused"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "paused" }, { "fr", "a pausé" } }
        };

        /// <summary>
        /// Counterpart of UNFAVORITE_VERB.
        /// </summary>
        public static StatementVerb FAVORITE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/favorite"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "favorited" }, { "fr", "a préféré" } }
        };

        public static StatementVerb UNFAVORITE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/unfavorite"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "unfavorited" }, { "fr", "a enlevé des favoris" } }
        };

        /// <summary>
        /// The only verb here from this third vocabulary. The others come from two shared ones.
        /// </summary>
        public static StatementVerb PRESSED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://future-learning.info/xAPI/verb/pressed"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "pressed" }, { "fr", "a pressé" } }
        };

        /// <summary>
        /// Its URI ends in search although the label reads searched.
        /// </summary>
        public static StatementVerb SEARCHED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/search"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "searched" }, { "fr", "a recherché" } }
        };

        public static StatementVerb REMOVE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/remove"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "removed" }, { "fr", "a enlevé" } }
        };

        /// <summary>
        /// Marks a return after PAUSE_VERB.
        /// </summary>
        public static StatementVerb RESUMED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://id.tincanapi.com/verb/resumed"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "resumed" }, { "fr", "a repris" } }
        };

        /// <summary>
        /// Pairs with DISCARDED_VERB.
        /// </summary>
        public static StatementVerb SELECT_VERB = new StatementVerb
        {
            uri = new System.Uri("http://id.tincanapi.com/verb/selected"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "selected" }, { "fr", "a sélectionner" } }
        };

        /// <summary>
        /// Records that the actor began something.
        /// </summary>
        public static StatementVerb START_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/start"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "started" }, { "fr", "a commencé" } }
        };

        /// <summary>
        /// Records that the actor used something, for example an item or skill.
        /// </summary>
        public static StatementVerb USE_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/use"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "used" }, { "fr", "a utilisé" } }
        };

        /// <summary>
        /// Records that the actor looked at something without necessarily acting on it.
        /// </summary>
        public static StatementVerb VIEWED_VERB = new StatementVerb
        {
            uri = new System.Uri("http://id.tincanapi.com/verb/viewed"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "viewed" }, { "fr", "a vu" } }
        };

        /// <summary>
        /// Shares its French label with EARN_VERB.
        /// </summary>
        public static StatementVerb WIN_VERB = new StatementVerb
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/win"),
            display = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "won" }, { "fr", "a gagné" } }
        };
    }
}
