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
            var newStatementTarget = (StatementTarget)MemberwiseClone();
            if (objectType != null)
                newStatementTarget.objectType = objectType;
            return newStatementTarget;
        }
    }
}
