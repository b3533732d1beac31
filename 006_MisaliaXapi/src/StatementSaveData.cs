/*
 * Holds a list of statements together with a DateTime.
 */
using System;
using System.Collections.Generic;

namespace Misalia.Xapi
{
    public class StatementSaveData
    {
        public DateTime dateTime;
        public List<Statement> statementsList;
    }
}
