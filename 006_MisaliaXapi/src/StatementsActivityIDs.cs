/*
 * Defines shared static xAPI activity objects that statements can name, covering currency, the
 * game, a game mode, a life, UI elements, special skills and statements themselves. Each one pairs
 * an identifying URI with an ActivityDefinition, whose name and description maps are keyed by
 * language tag, here en-US and fr. The fields are public, static and not readonly. Reassigning one
 * or editing its dictionaries therefore changes it for every later statement that uses the shared
 * instance.
 */
namespace Misalia.Xapi
{
    public class StatementsActivityIDs
    {
        /// <summary>
        /// Stands for an amount of an in-game currency that can rise or fall during play. Only the
        /// URI identifies it, and the localized texts are for people reading statements.
        /// </summary>
        public static StatementActivity CURRENCY_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("https://studio.example/xapi/activity/currency"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "currency" }, { "fr", "devise" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "A currency quantity which might change ingame" }, { "fr", "Une quantité d'une devise qui peut changer en jeu" } }
            }
        };

        /// <summary>
        /// Its URI comes from an external activity vocabulary, unlike the other entries here, which
        /// share one activity path.
        /// </summary>
        public static StatementActivity GAME_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("http://activitystrea.ms/schema/1.0/game"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "Game" }, { "fr", "Jeu" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "the game played by the agent" }, { "fr", "Le jeu auquel l'agent joue" } }
            }
        };

        /// <summary>
        /// Identifies one mode within a game, separate from the game activity itself.
        /// </summary>
        public static StatementActivity GAME_MODE_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("https://studio.example/xapi/activity/gamemode"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "GameMode" }, { "fr", "Mode de jeu" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "A mode from a game" }, { "fr", "Le mode d'un jeu en particulier" } }
            }
        };
        /// <summary>
        /// A life usually stands for a single try, so statements about lives can describe attempts.
        /// </summary>
        public static StatementActivity LIFE_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("https://studio.example/xapi/activity/life"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "Life" }, { "fr", "Vie" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "A life in a game, usually represents a try" }, { "fr", "Une vie dans un jeu, représente souvent un essai" } }
            }
        };

        /// <summary>
        /// Treats the game's interface elements as a single activity object.
        /// </summary>
        public static StatementActivity UI_ELEMENTS_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("https://studio.example/xapi/activity/uielements"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "UI elements" }, { "fr", "éléments d'UI" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "The elements from the UI of the game" }, { "fr", "Les éléments d'interface du jeu" } }
            }
        };

        /// <summary>
        /// Marks a skill set apart from the ordinary ones.
        /// </summary>
        public static StatementActivity SPECIAL_SKILL_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("https://studio.example/xapi/activity/specialskill"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "special skill" }, { "fr", "compétence spéciale" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "A special skill, not a usual one" }, { "fr", "Une compétence spécial, pas une commune" } }
            }
        };

        /// <summary>
        /// Lets a statement name another xAPI statement as the thing acted on. The names and
        /// descriptions only have en-US and fr entries, so a lookup with any other tag finds
        /// nothing.
        /// </summary>
        public static StatementActivity STATEMENT_ACTIVITY = new StatementActivity
        {
            uri = new System.Uri("https://studio.example/xapi/activity/statement"),
            definition = new ActivityDefinition
            {
                name = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "Statement" }, { "fr", "Déclaration" } },
                description = new System.Collections.Generic.Dictionary<string, string>() { { "en-US", "A statement in xapi format" }, { "fr", "Une déclaration au format xapi" } }
            }
        };
    }
}
