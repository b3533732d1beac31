/*
 * Body of a request that carries a batch of statements, together with the xAPI version string and
 * an anonym flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Misalia.Xapi
{
    /// <summary>
    /// Class associate with a request to the LRS of LaLa.
    /// </summary>
    public class StatementRequestData
    {
        /// <summary>
        /// The used version of xAPI language.
        /// </summary>
        public string version;

        public bool anonym;

        /// <summary>
        /// The statements collection of xAPI.
        /// </summary>
        public List<Statement> statements;
    }
}
