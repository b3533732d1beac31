/*
 * Collects the id constants by reflection into dictionaries keyed by field name, built once, when
 * STATEMENTS is first touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Misalia.Xapi.StatementStructure
{
    /// <summary>
    /// The statement ids by the name of their field in the id classes, e.g.
    /// STATEMENTS.Activities["STATEMENT_ACTIVITY"].
    /// </summary>
    public class StatementReader
    {
        public static readonly StatementReader STATEMENTS = new StatementReader();

        public readonly Dictionary<string, StatementActivity> Activities = Read<StatementActivity>(typeof(StatementsActivityIDs));
        public readonly Dictionary<string, StatementExtension> Extensions = Read<StatementExtension>(typeof(StatementsExtensionIDs));

        private static Dictionary<string, T> Read<T>(Type ids)
        {
            // Only public static fields whose declared type is exactly T are taken; renaming a
            // field in the id class changes its key here.
            return ids.GetFields(BindingFlags.Public | BindingFlags.Static).Where(field => field.FieldType == typeof(T)).ToDictionary(field => field.Name, field => (T)field.GetValue(null));
        }
    }
}
