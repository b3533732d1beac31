/*
 * Holds a catalogue of xAPI verbs as public static fields, each a StatementVerb pairing a Uri id
 * with a display dictionary keyed by "en-US" and "fr". The ids come from three different URI
 * hosts. Callers read the fields directly and all share the same objects, so editing a display
 * dictionary changes it for every later reader.
 */
using System;

namespace TinCanUnity
{
    /// <summary>
    /// As a static class it has no instances, only these fields. First use runs all the
    /// initializers below in order, and a malformed Uri in any one of them makes every field throw.
    /// </summary>
    public static class StatementsVerbIDs
    {
        /// <summary>
        /// The id segment is the base form "accept", while the display text is past tense. Code
        /// matching verbs should therefore compare ids, not display strings.
        /// </summary>
        public static StatementVerb ACCEPTED_VERB = new StatementVerb()
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/accept"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "accepted" }, { "fr", "a accepté" } },
        };

        public static StatementVerb ADD_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/add"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "added" }, { "fr", "a ajouté" } }
        };

        /// <summary>
        /// Unlike most ids from this host here, this one ends in a past-tense segment, "answered".
        /// It must be kept exactly, since changing it names a different verb.
        /// </summary>
        public static StatementVerb ANSWERED_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/answered"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "answered" }, { "fr", "a répondu" } }
        };

        public static StatementVerb CLOSE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/close"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "closed" }, { "fr", "a fermé" } }
        };

        public static StatementVerb CREATE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/create"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "created" }, { "fr", "a créé" } }
        };

        public static StatementVerb DELETE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/delete"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "deleted" }, { "fr", "a supprimé" } }
        };

        /// <summary>
        /// This id comes from the same host as EARN, SELECT and VIEWED.
        /// </summary>
        public static StatementVerb DISCARDED_VERB = new StatementVerb
        {
            id = new Uri("http://id.tincanapi.com/verb/discarded"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "discarded" }, { "fr", "a désélectionné" } }
        };

        /// <summary>
        /// Its fr display, "a gagné", equals WIN_VERB's, so only the id tells the two apart.
        /// </summary>
        public static StatementVerb EARN_VERB = new StatementVerb
        {
            id = new Uri("http://id.tincanapi.com/verb/earned"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "earned" }, { "fr", "a gagné" } }
        };

        public static StatementVerb LOSE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/lose"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "lost" }, { "fr", "a perdu" } }
        };

        /// <summary>
        /// This is paired with UNFAVORITE_VERB. The two ids differ only by the "un" prefix in the
        /// last segment, so a prefix or substring match would confuse them.
        /// </summary>
        public static StatementVerb FAVORITE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/favorite"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "favorited" }, { "fr", "a préféré" } }
        };

        public static StatementVerb UNFAVORITE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/unfavorite"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "unfavorited" }, { "fr", "a enlevé des favoris" } }
        };

        /// <summary>
        /// This is the only verb id in this class from its host.
        /// </summary>
        public static StatementVerb PRESSED_VERB = new StatementVerb
        {
            id = new Uri("http://future-learning.info/xAPI/verb/pressed"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "pressed" }, { "fr", "a pressé" } }
        };

        public static StatementVerb SEARCHED_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/search"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "searched" }, { "fr", "a recherché" } }
        };

        public static StatementVerb REMOVE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/remove"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "removed" }, { "fr", "a enlevé" } }
        };

        public static StatementVerb SELECT_VERB = new StatementVerb
        {
            id = new Uri("http://id.tincanapi.com/verb/selected"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "selected" }, { "fr", "a sélectionner" } }
        };

        public static StatementVerb START_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/start"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "started" }, { "fr", "a commencé" } }
        };

        public static StatementVerb USE_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/use"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "used" }, { "fr", "a utilisé" } }
        };

        public static StatementVerb VIEWED_VERB = new StatementVerb
        {
            id = new Uri("http://id.tincanapi.com/verb/viewed"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "viewed" }, { "fr", "a vu" } }
        };

        /// <summary>
        /// display["fr"] is "a gagné", as for EARN_VERB, so any view showing only the French text
        /// shows these two verbs alike.
        /// </summary>
        public static StatementVerb WIN_VERB = new StatementVerb
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/win"),
            display = new System.Collections.Generic.Dictionary<string, string> { { "en-US", "won" }, { "fr", "a gagné" } }
        };
    }
}
