/*
 * Wraps a single string value under an editor name and Id.
 */
using System;

namespace Misalia.Portal
{
    [Serializable]
    public class LoginString : LoginInformation<string>
    {
        public LoginString(string name, string id) : base(name, id) { }
    }
}
