using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Misalia.Xapi
{
    /// <summary>
    /// The Statement is the fundamental data structure of Experience API.
    /// All learning experiences are composed of statements representing learning activity.
    /// A Statement represents the learning experience of a single Actor.
    /// </summary>
    public class Statement
    {
        ///// <summary>
        ///// A universally unique id that can be assigned to the Statement to aid in tracking and auditing.
        ///// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Guid? id;

        ///// <summary>
        ///// An Agent or Group object describing the learner and the learning experience.
        ///// </summary>
        public Agent actor;

        ///// <summary>
        ///// A Verb object describing the action relating the Actor to the Activity.
        ///// </summary>
        public Verb verb;

        ///// <summary>
        ///// A Detail object describing what the learning activity relates to.
        ///// </summary>
        public StatementTarget @object;

        ///// <summary>
        ///// A Result object representing a measured outcome.
        ///// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Result result;

        ///// <summary>
        ///// The context object represents additional details that provide meaning to the Statement.
        ///// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Context context;

        ///// <summary>
        ///// An ISO 8601 timestamp entered by the LRS describing when the statement measured occurred.
        ///// </summary>
        public DateTime? timestamp;

        /// <summary>
        /// Copies the statement so later edits to the copy never reach the original's nested
        /// objects. Fields that are null stay null in the copy.
        /// </summary>
        public Statement DeepClone()
        {
            // MemberwiseClone copies every field first. The lines below then replace the
            // reference-typed members with their own copies.
            var copy = (Statement)MemberwiseClone();
            // Guid is a value type, so the round trip through a string yields an equal value.
            if (id != null) copy.id = new Guid(id.Value.ToString());
            if (actor != null) copy.actor = actor.DeepClone();
            if (verb != null) copy.verb = verb.DeepClone();
            // @object is typed as StatementTarget, and the subclasses declare DeepClone with new
            // rather than override. The StatementTarget method hands on to the runtime type's own.
            if (@object != null) copy.@object = @object.DeepClone();
            if (result != null) copy.result = result.DeepClone();
            if (context != null) copy.context = context.DeepClone();
            // Nullable DateTime is a value, so MemberwiseClone already copied it and this
            // assignment changes nothing.
            if (timestamp != null) copy.timestamp = timestamp;
            return copy;
        }
    }

    /// <summary>
    /// An Agent or Group. Agents and Groups have a few fields in common.
    /// For description on the field, refer to each individual class, Agent and Group.
    /// </summary>
    public class Agent : StatementTarget
    {
        /// <summary>
        /// The default marks a plain agent. LAGroup overwrites it with "Group" in its constructor.
        /// </summary>
        public string objectType = "Agent";
        public string name;

        /// <summary>
        /// Null identifier fields are left out of the JSON rather than written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string mbox;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string mbox_sha1sum;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AgentAccount account;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string openid;

        /// <summary>
        /// This hides the base method, which hands an agent on to it.
        /// A group is handed on to LAGroup's own method, which copies its members.
        /// Strings are immutable, so sharing their references is already a full copy.
        /// </summary>
        public new Agent DeepClone()
        {
            if (this is LAGroup group) return group.DeepClone();
            var copy = (Agent)MemberwiseClone();

            if (objectType != null) copy.objectType = objectType;
            if (mbox != null) copy.mbox = mbox;
            if (mbox_sha1sum != null) copy.mbox_sha1sum = mbox_sha1sum;
            // The account is the only mutable member here, so it is the only one copied in depth.
            if (account != null) copy.account = account.DeepClone();
            if (openid != null) copy.openid = openid;

            return copy;
        }
    }

    /// <summary>
    /// A Substatement is an additional nested Statement, as described in the xAPI Specification.
    /// </summary>
    public class SubStatement : StatementTarget
    {
        /// <summary>
        /// A nested statement without id, timestamp or context. Its DeepClone follows the same rule
        /// as Statement's.
        /// </summary>
        public string objectType = "SubStatement";
        public Agent actor;
        public Verb verb;
        public StatementTarget @object;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Result result;

        /// <summary>
        /// This hides StatementTarget.DeepClone, which hands a SubStatement on to it.
        /// </summary>
        public new SubStatement DeepClone()
        {
            var copy = (SubStatement)MemberwiseClone();
            if (actor != null) copy.actor = actor.DeepClone();
            if (verb != null) copy.verb = verb.DeepClone();
            if (@object != null) copy.@object = @object.DeepClone();
            if (result != null) copy.result = result.DeepClone();
            return copy;
        }
    }

    /// <summary>
    /// An AgentAccount identifies an account associated with the agent's person by a holding system.
    /// In a typical authentication system, the account name would be the user name associated with the account.
    /// </summary>
    public class AgentAccount
    {
        /// <summary>
        /// A URL identifying the system where the name is canonical.
        /// A relative file can be used if the ID resource exists in the LRS.
        /// </summary>
        public Uri homePage;

        /// <summary>
        /// The unique ID or name used to log in to this account.
        /// </summary>
        public string name;

        /// <summary>
        /// The homePage Uri is rebuilt through UriBuilder to give a separate Uri instance with the
        /// same address.
        /// </summary>
        public AgentAccount DeepClone()
        {
            var copy = (AgentAccount)MemberwiseClone();
            if (homePage != null) copy.homePage = new UriBuilder(homePage).Uri;
            if (name != null) copy.name = name;
            return copy;
        }
    }

    /// <summary>
    /// A primary object type for xAPI that relates to people or software that
    /// can be treated in a unified way for xAPI. Agents consist of the IFI properties:
    /// mbox, mbox_sha1sum, account and openid, and a person's name.
    /// </summary>
    public class LAGroup : Agent
    {
        /// <summary>
        /// When this agent represents a anonymous group, the member property
        /// contains the agents that are part of the group. A group may contain
        /// member property or identifier property, not both.
        /// </summary>
        public List<Agent> member;

        /// <summary>
        /// The constructor sets objectType after the field initializer of Agent, so a new group
        /// always starts as "Group".
        /// </summary>
        public LAGroup()
        {
            objectType = "Group";
        }

        /// <summary>
        /// Each member is copied through Agent.DeepClone, because the list elements are typed as
        /// Agent.
        /// </summary>
        public new LAGroup DeepClone()
        {
            var copy = (LAGroup)MemberwiseClone();
            // Any non-null objectType is reset to "Group" in the copy, whatever the source held.
            if (objectType != null) copy.objectType = "Group";
            if (mbox != null) copy.mbox = mbox;
            if (mbox_sha1sum != null) copy.mbox_sha1sum = mbox_sha1sum;
            if (account != null) copy.account = account.DeepClone();
            if (openid != null) copy.openid = openid;
            // The copy gets a new list, so adding or removing members on one object never affects
            // the other.
            if (member != null) copy.member = member.Select(agent => agent.DeepClone()).ToList();
            return copy;
        }
    }

    /// <summary>
    /// A Verb object describes the action relating the Actor to the Activity.
    /// </summary>
    public class Verb
    {
        /// <summary>
        /// A Universally Unique ID that identifies the idea of the verb.
        /// </summary>
        public Uri id;

        /// <summary>
        /// A mapping with keys of language/region codes and the translated verb in that language/region.
        /// </summary>
        public Dictionary<string, string> display;

        /// <summary>
        /// The display map is copied into a new dictionary. Its keys and values are strings, so a
        /// shallow copy of the map is enough.
        /// </summary>
        public Verb DeepClone()
        {
            var copy = (Verb)MemberwiseClone();
            if (id != null) copy.id = new UriBuilder(id).Uri;
            if (display != null) copy.display = new Dictionary<string, string>(display);
            return copy;
        }
    }

    /// <summary>
    /// An Activity is a container that identifies an experience.
    /// </summary>
    public class Activity : StatementTarget
    {
        /// <summary>
        /// A string that identifies the destination that serves this resource.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Uri id;

        /// <summary>
        /// The default type is written as "Activity" unless it is changed.
        /// </summary>
        public string objectType = "Activity";
        public ActivityDefinition definition;

        /// <summary>
        /// This hides the base method. The definition is copied in depth, while the strings are
        /// shared because they are immutable.
        /// </summary>
        public new Activity DeepClone()
        {
            var copy = (Activity)MemberwiseClone();

            if (objectType != null) copy.objectType = objectType;
            if (id != null) copy.id = new UriBuilder(id).Uri;
            if (definition != null) copy.definition = definition.DeepClone();

            return copy;
        }
    }

    /// <summary>
    /// An ActivityDefinition can be one of a number of types, each with
    /// different properties that help instantiate the activity in a consistent way.
    /// </summary>
    public class ActivityDefinition
    {
        /// <summary>
        /// A map from language tags to values.
        /// </summary>
        public Dictionary<string, string> name;

        /// <summary>
        /// A map from language tags to values.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, string> description;

        /// <summary>
        /// An IRI that points at the definition of the Activity Type.
        ///
        /// Learning Management systems will be most helpful if they recognize and handle
        /// each Activity Type differently. Further, it is suggested that a profile could
        /// be assembled around the various activity types. For example, in the
        /// http://www.adlnet.gov/expapi/activities/media activity type there could be
        /// a property for a copy transcript. Video files could utilize this element as
        /// opposed to the longer description element.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string type;

        /// <summary>
        /// A string with a URL to get more information about the Activity type.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string moreInfo;

        /// <summary>
        /// An interaction type.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string interactionType;

        /// <summary>
        /// The possible collection of Activities that may be the object of an interaction.
        /// This only applies to interaction activities.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InteractionComponent[] choices;

        /// <summary>
        /// A list of regular expressions representing answers to an interaction that should
        /// indicate a successful result.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string[] correctResponsesPattern;

        /// <summary>
        /// A map where each key is an IRI and each value is an arbitrary structure in JSON.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Newtonsoft.Json.Linq.JObject extensions;

        /// <summary>
        /// The dictionaries, arrays and the JObject get new instances. The string fields are shared
        /// because they are immutable.
        /// </summary>
        public ActivityDefinition DeepClone()
        {
            var copy = (ActivityDefinition)MemberwiseClone();

            if (name != null) copy.name = new Dictionary<string, string>(name);
            if (description != null) copy.description = new Dictionary<string, string>(description);
            if (type != null) copy.type = type;
            if (moreInfo != null) copy.moreInfo = moreInfo;
            if (interactionType != null) copy.interactionType = interactionType;

            // Each choice is copied through InteractionComponent.DeepClone, so the copy gets its
            // own description dictionaries.
            if (choices != null)
            {
                var choiceList = new List<InteractionComponent>();
                // A null element in choices would throw on the call to its DeepClone.
                for (var i = 0; i < choices.Length; i++)
                {
                    choiceList.Add(choices[i].DeepClone());
                }
                copy.choices = choiceList.ToArray();
            }

            // The array is copied element by element into a new array of the same length, so
            // replacing an entry in the copy leaves the source untouched.
            if (correctResponsesPattern != null)
            {
                var responsePatternList = new List<string>();
                for (var i = 0; i < correctResponsesPattern.Length; i++)
                {
                    responsePatternList.Add(correctResponsesPattern[i]);
                }
                copy.correctResponsesPattern = responsePatternList.ToArray();
            }

            // JToken.DeepClone returns JToken, so the cast back to JObject is needed and holds
            // because the source is a JObject.
            if (extensions != null) copy.extensions = (Newtonsoft.Json.Linq.JObject)extensions.DeepClone();

            return copy;
        }
    }

    /// <summary>
    /// Refer to http://adlnet.gov/expapi/activities/cmi.interaction.
    /// </summary>
    public class InteractionComponent
    {
        /// <summary>
        /// Id used for the specific activity.
        /// </summary>
        public string id;

        /// <summary>
        /// Definition of the specific activity.
        /// </summary>
        public Dictionary<string, string> description;

        /// <summary>
        /// The description map gets a new dictionary, so edits to it stay local to the copy.
        /// </summary>
        public InteractionComponent DeepClone()
        {
            var copy = (InteractionComponent)MemberwiseClone();
            if (id != null) copy.id = id;
            if (description != null) copy.description = new Dictionary<string, string>(description);
            return copy;
        }
    }

    /// <summary>
    /// A Result object represents a measured outcome related to a statement. Examples of this would be an exam score,
    /// assessment evaluation, completion status of an object etc.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Defines if the Activity was completed successfully or unsuccessfully.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? success;

        /// <summary>
        /// Defines if the Activity has been completed. Completion does not necessarily
        /// mean successful or failed.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? completion;

        /// <summary>
        /// The duration vocabulary element is used to represent the period of time over
        /// which an event occurred. It is a string representation of a period of time
        /// specified in ISO 8601
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string duration;

        /// <summary>
        /// A free-form string representing the context of an attempt at an Activity.
        /// For Example: If evaluating a student's written essay in Context CompletionId,
        /// the attempted answer could be captured.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string response;

        /// <summary>
        /// A score representing the level of performance in relation to the Activity.
        /// Scaled is restricted to between -1 and 1 inclusive. Raw should fall between
        /// the Min and Max attributes.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Score score;

        /// <summary>
        /// A map where each key is an IRI and each value is an arbitrary structure in JSON.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Newtonsoft.Json.Linq.JObject extensions;

        /// <summary>
        /// Only score and extensions are reference types that can be changed in place, so only
        /// those two are copied in depth.
        /// </summary>
        public Result DeepClone()
        {
            var copy = (Result)MemberwiseClone();
            if (success != null) copy.success = success;
            if (completion != null) copy.completion = completion;
            if (duration != null) copy.duration = duration;
            if (response != null) copy.response = response;
            if (score != null) copy.score = score.DeepClone();
            if (extensions != null) copy.extensions = (Newtonsoft.Json.Linq.JObject)extensions.DeepClone();
            return copy;
        }
    }

    /// <summary>
    /// An optional score for the Activity.
    /// </summary>
    public class Score
    {
        /// <summary>
        /// The value of the score, scaled to account for the Min and Max values.
        /// Scaled must be between -1 and 1 inclusive.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? scaled;

        /// <summary>
        /// The score received. There are no range requirements for raw.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? raw;

        /// <summary>
        /// The minimum number a raw score can be.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? min;

        /// <summary>
        /// The maximum number a raw score can be.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? max;

        /// <summary>
        /// Every field is a nullable double, so MemberwiseClone alone already makes an independent
        /// copy.
        /// </summary>
        public Score DeepClone()
        {
            var copy = (Score)MemberwiseClone();
            if (scaled != null) copy.scaled = scaled;
            if (raw != null) copy.raw = raw;
            if (min != null) copy.min = min;
            if (max != null) copy.max = max;
            return copy;
        }
    }

    /// <summary>
    /// A Context is a grouping field. You can put items of any Context or ContextActivity type inside, and they will
    /// provide meaning to the Statement that the Context is attached to.
    /// </summary>
    public class Context
    {
        /// <summary>
        /// The registration vocabulary element is the registration UUID to
        /// which a learning record belongs. This element allows a single user
        /// to have multiple records within the LRS that are associated with
        /// different registrations.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Guid? registration;

        /// <summary>
        /// The instructor vocabulary element is an Agent, Agent Profile, or Group
        /// Profile Object related to the Statement. instructor is used to define the
        /// instructor (or several instructors depending on Group object type) associated
        /// with the statement.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Agent instructor;

        /// <summary>
        /// The team vocabulary element is a Group object. team defines which group the
        /// statement is primarily associated with (e.g. a project team). The identifiers
        /// for the members of the group are determined by the identifiers of the Agents
        /// comprising the CONTEXT TEAM.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Agent team;

        /// <summary>
        /// This block contains the activities (e.g. ActivityID) associated with this
        /// learning experience.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ContextActivities contextActivities;

        /// <summary>
        /// The revision vocabulary element represents the state of the Activity at when the
        /// experience occurred. A typical use case would be for Questions that iterate and
        /// change over time, but the Result scores must be tracked against the version of
        /// that question at the time the experience took place.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string revision;

        /// <summary>
        /// The platform vocabulary element is the platform in which the experience occurred.
        /// This is useful for when a Consumer is used in several different independent systems.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string platform;

        /// <summary>
        /// The language vocabulary element is a code for the human language used by the
        /// system reporting the Statement.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string language;

        /// <summary>
        /// The statement vocabulary element is a Statement Object that this Statement refers to.
        /// statement is used to reference another Statement.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public StatementRef statement;

        /// <summary>
        /// The extensions vocabulary element is a Object of miscellaneous key-value pairs
        /// where each key is an extended vocabulary IRI and each value is any value at all.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Newtonsoft.Json.Linq.JObject extensions;

        /// <summary>
        /// Every reference-typed member is replaced with its own copy. Strings and the registration
        /// Guid already copy by value.
        /// </summary>
        public Context DeepClone()
        {
            var copy = (Context)MemberwiseClone();
            if (registration != null) copy.registration = new Guid(registration.Value.ToString());
            // instructor and team are typed as Agent; Agent.DeepClone hands a group on to
            // LAGroup.DeepClone, so its member list is copied too.
            if (instructor != null) copy.instructor = instructor.DeepClone();
            if (team != null) copy.team = team.DeepClone();
            if (contextActivities != null) copy.contextActivities = contextActivities.DeepClone();
            if (revision != null) copy.revision = revision;
            if (platform != null) copy.platform = platform;
            if (language != null) copy.language = language;
            // StatementRef's copy method is declared elsewhere, and its depth depends on that
            // declaration.
            if (statement != null) copy.statement = statement.DeepClone();
            if (extensions != null) copy.extensions = (Newtonsoft.Json.Linq.JObject)extensions.DeepClone();
            return copy;
        }
    }
}
