/*
 * Defines a fixed catalogue of xAPI activities as public static fields, each a StatementActivity
 * whose Uri id is paired with an ActivityDefinition. That definition holds name and description
 * dictionaries keyed by the language tags "en-US" and "fr", and every entry fills both languages
 * in both dictionaries. The field initializers run once, in the order written, before the class is
 * first used. Every later read returns that same object, so the instances and their dictionaries
 * are shared by all code that reads them.
 */
using Misalia.Xapi;
using System;


namespace TinCanUnity
{
    /// <summary>
    /// Represents the different xAPI possible activity IDs you can use in this project. If you want to add more, please add them as global variables at the top of this class.
    /// </summary>
    public class StatementsActivityIDs
    {
        /// <summary>
        /// Reading definition.name["fr"] here yields "Jeu". Asking the same dictionary for a tag it
        /// lacks, such as "de", with the indexer throws KeyNotFoundException, whereas TryGetValue
        /// returns false instead.
        /// </summary>
        public static StatementActivity GAME_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/game"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Game" },
                    { "fr", "Jeu"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "the game played by the agent"},
                    { "fr", "Le jeu auquel l'agent joue" }
                }
            }
        };

        /// <summary>
        /// Like GAME_ACTIVITY, this id comes from the activitystrea.ms schema. The entries below
        /// use the game's own misalia.games namespace.
        /// </summary>
        public static StatementActivity QUESTION_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://activitystrea.ms/schema/1.0/question"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "question" },
                    { "fr", "question"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "Represents a question or a poll."},
                    { "fr", "Représente une question, ou un sondage" }
                }
            }
        };

        /// <summary>
        /// The id, not the display text, identifies the activity. Editing "uielements" in this Uri
        /// yields a different activity for anything that groups statements by id, while editing the
        /// names leaves the identity unchanged.
        /// </summary>
        public static StatementActivity UI_ELEMENTS_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/uielements"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "UI elements" },
                    { "fr" , "éléments d'UI"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "The elements from the UI of the game"},
                    { "fr", "Les éléments d'interface du jeu" }
                }
            }
        };
        
        /// <summary>
        /// Its id segment is hyphenated, "tutorial-elements", unlike "uielements" above. The hyphen
        /// is part of the identity and cannot be dropped to make the two entries look alike.
        /// </summary>
        public static StatementActivity TUTORIAL_ELEMENTS_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/tutorial-elements"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "tutorial elements" },
                    { "fr" , "éléments du tutoriel"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "The elements from the tutorial of the game"},
                    { "fr", "Les éléments du tutoriel du jeu" }
                }
            }
        };

        /// <summary>
        /// Because the field is public static and not readonly, any code can assign a new
        /// StatementActivity to it. Reads after that point get the new object, while references
        /// taken earlier still point to the old one.
        /// </summary>
        public static StatementActivity CURRENCY_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/currency"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "currency" },
                    { "fr", "devise"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A currency quantity which might change ingame"},
                    { "fr", "Une quantité d'une devise qui peut changer en jeu" }
                }
            }
        };

        /// <summary>
        /// new Uri parses the string when this initializer runs. A malformed literal here would
        /// throw UriFormatException, surfaced as TypeInitializationException, and then every field
        /// of the class would be unreadable, not just this one.
        /// </summary>
        public static StatementActivity SPECIAL_SKILL_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/specialskill"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "special skill" },
                    { "fr", "compétence spéciale"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A special skill, not a usual one"},
                    { "fr", "Une compétence spécial, pas une commune" }
                }
            }
        };

        /// <summary>
        /// Dictionary collection initializers call Add for each entry. Repeating a key such as "fr"
        /// in one of these blocks therefore throws ArgumentException during type initialization
        /// rather than overwriting the first value.
        /// </summary>
        public static StatementActivity ANSWER_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/answer"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "answer" },
                    { "fr", "réponse"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "An answer to a question"},
                    { "fr", "Une réponse à une question" }
                }
            }
        };

        /// <summary>
        /// This is separate from ANSWER_ACTIVITY even though both descriptions tie to a question.
        /// Each has its own id, so statements about feedback and about answers stay
        /// distinguishable.
        /// </summary>
        public static StatementActivity FEEDBACK_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/feedback"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "feedback" },
                    { "fr", "Retour"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A feedback about a question"},
                    { "fr", "Une explication par rapport à une question" }
                }
            }
        };

        /// <summary>
        /// No initializer reads another field, so the textual order does not matter now. An
        /// initializer that read a field declared below it would see null, since static fields
        /// initialize top to bottom.
        /// </summary>
        public static StatementActivity GAME_MODE_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/gamemode"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "GameMode" },
                    { "fr", "Mode de jeu"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A mode from a game"},
                    { "fr", "Le mode d'un jeu en particulier" }
                }
            }
        };

        /// <summary>
        /// The dictionaries are shared instances. Adding a key such as "de" to this name dictionary
        /// at run time makes it visible through LIFE_ACTIVITY to every later reader.
        /// </summary>
        public static StatementActivity LIFE_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/life"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Life" },
                    { "fr", "Vie"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A life in a game, usually represents a try"},
                    { "fr", "Une vie dans un jeu, représente souvent un essai" }
                }
            }
        };

        /// <summary>
        /// Both tags map to the same text, "Playlist". The "fr" key is still present, so a lookup
        /// by "fr" finds a value rather than failing.
        /// </summary>
        public static StatementActivity PLAYLIST_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/playlist"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Playlist" },
                    { "fr", "Playlist"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "a list to regroup a set of something"},
                    { "fr", "Une liste pour regrouoper un ensemble de quelque chose" }
                }
            }
        };

        /// <summary>
        /// Keys use the default string comparer, which is case-sensitive: "en-US" is found but
        /// "en-us" is not.
        /// </summary>
        public static StatementActivity THEME_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/theme"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Theme" },
                    { "fr", "Thème"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A theme of a quiz"},
                    { "fr", "Le thème d'un questionnaire" }
                }
            }
        };    

        /// <summary>
        /// Reading CHAPTER_ACTIVITY returns a reference to this one object each time. It is never a
        /// freshly built activity.
        /// </summary>
        public static StatementActivity CHAPTER_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/chapter"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Chapter" },
                    { "fr" , "Chapitre"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A chapter of the story of the game"},
                    { "fr", "Un chapitre de l'histoire du jeu" }
                }
            }
        };

        /// <summary>
        /// The object initializer sets id and definition after the StatementActivity constructor
        /// runs, so that constructor sees neither value yet.
        /// </summary>
        public static StatementActivity PARAGRAPH_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/paragraph"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Paragraph" },
                    { "fr" , "Paragraphe"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A paragraph of a source"},
                    { "fr", "Un paragraphe d'une source" }
                }
            }
        };

        /// <summary>
        /// Like every entry, this one supplies only en-US and fr. A caller wanting text for another
        /// language has to choose a fallback itself, because nothing in this class does so.
        /// </summary>
        public static StatementActivity RULE_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/rule"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Rule" },
                    { "fr", "Règle"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A rule to respect to validate your source"},
                    { "fr", "Une règle à respecter pour que la source soit valide" }
                }
            }
        };

        /// <summary>
        /// These ids must be absolute. new Uri with a single string argument rejects a relative
        /// path such as "xapi/activity/hint" with UriFormatException.
        /// </summary>
        public static StatementActivity HINT_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/hint"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US" , "Hint" },
                    { "fr", "Indice"}
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A hint to help the player"},
                    { "fr", "Un indice pour aider le joueur" }
                }
            }
        };

        /// <summary>
        /// A new activity follows the same shape as this entry: a Uri id plus name and description
        /// dictionaries that both carry "en-US" and "fr" keys.
        /// </summary>
        public static StatementActivity WORD_ACTIVITY = new StatementActivity()
        {
            id = new Uri("http://misalia.games/xapi/activity/word"),
            definition = new ActivityDefinition()
            {
                name = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "word" },
                    { "fr", "mot" }
                },
                description = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "en-US", "A word" },
                    { "fr", "Un mot" }
                }
            }
        };
    }
}
