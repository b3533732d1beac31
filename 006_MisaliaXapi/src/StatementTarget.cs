/*
 * Common base for whatever a statement's object can be. It has fields for an activity, an agent or
 * a nested statement, and null fields are left out of the JSON. DeepClone first hands off to the
 * subtype's own DeepClone for Activity, Agent and SubStatement instances. Otherwise it makes a
 * shallow copy and replaces each non-null nested object with its clone, cloning a nested @object
 * recursively through this same method. The objectType string and the Uri id stay shared with the
 * source after the shallow copy.
 */
using Newtonsoft.Json;
using System;

namespace Misalia.Xapi
{
    public class StatementTarget
    {
        public string objectType;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Uri id;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ActivityDefinition definition;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Agent actor;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Verb verb;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public StatementTarget @object;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Result result;
        
        public StatementTarget DeepClone()
        {
            if (this is Activity activity)
                return activity.DeepClone();
            if (this is Agent agent)
                return agent.DeepClone();
            if (this is SubStatement subStatement)
                return subStatement.DeepClone();
            var newStatementTarget = (StatementTarget)MemberwiseClone();
            if (objectType != null)
                newStatementTarget.objectType = objectType;
            if (definition != null)
                newStatementTarget.definition = definition.DeepClone();
            if (actor != null)
                newStatementTarget.actor = actor.DeepClone();
            if (verb != null)
                newStatementTarget.verb = verb.DeepClone();
            if (@object != null)
                newStatementTarget.@object = @object.DeepClone();
            if (result != null)
                newStatementTarget.result = result.DeepClone();
            return newStatementTarget;
        }
    }
}
