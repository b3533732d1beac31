/*
 * Points to another statement by id, so that statement can serve as a statement's object.
 * DeepClone makes a shallow copy and rebuilds the Guid from its string form, which gives an equal
 * value.
 */
using Newtonsoft.Json;
using System;

namespace Misalia.Xapi
{
    public class StatementRef
    {
        public string objectType = "StatementRef";
        public Nullable<Guid> id;

        public StatementRef DeepClone()
        {
            var newStatementRef = (StatementRef)MemberwiseClone();
            if (objectType != null)
                newStatementRef.objectType = objectType;
            if (id != null)
                newStatementRef.id = new Guid(id.Value.ToString());
            return newStatementRef;
        }
    }
}
