/*
 * Builds the statement that reports statements dropped while the queue was full, filled from the
 * activity, extension and verb ids that StatementReader looks up by field name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Misalia.Xapi.StatementStructure
{
    public static class StatementBuilder
    {
        /// <summary>
        /// The summary of the statements dropped while the queue was full: the device discarded
        /// none yet, counted from now.
        /// </summary>
        public static Statement LostStatement()
        {
            Activity activity = new Activity();
            // An id name absent from StatementReader's dictionaries throws KeyNotFoundException
            // here.
            activity.id = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].uri;
            activity.definition = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].definition.DeepClone();
            // Replaces any extensions the definition held with three: a zero quantity, and start
            // and stop times both taken now.
            activity.definition.extensions = new JObject();
            activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString(), 0);
            activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString(), DateTime.Now);
            activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString(), DateTime.Now);

            Agent agent = new Agent();
            agent.name = SystemInfo.deviceUniqueIdentifier;
            agent.mbox = XAPITools.NameToMail(agent.name, "mailto:", XAPIConfig.MAIL);

            Verb verb = new Verb();
            verb.id = StatementsVerbIDs.DISCARDED_VERB.uri;
            // The new Dictionary copies the verb's display map, so later edits to it leave
            // DISCARDED_VERB untouched.
            verb.display = new Dictionary<string, string>(StatementsVerbIDs.DISCARDED_VERB.display);

            return new Statement { actor = agent, verb = verb, @object = activity, timestamp = DateTime.Now };
        }
    }
}
