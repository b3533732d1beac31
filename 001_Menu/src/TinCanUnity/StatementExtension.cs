/*
 * Holds the URI that serves as the key of one statement extension.
 */
using UnityEngine;

namespace TinCanUnity
{
    public class StatementExtension
    {
        public System.Uri uri;
    }
}
