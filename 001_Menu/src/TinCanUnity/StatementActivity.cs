/*
 * Holds an activity's URI together with its Misalia.Xapi definition, used to build statement
 * activities.
 */
using UnityEngine;

namespace TinCanUnity
{
    public class StatementActivity
    {
        public System.Uri id;
        public Misalia.Xapi.ActivityDefinition definition;
    }
}
