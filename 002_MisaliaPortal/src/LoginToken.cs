/*
 * Pairs a token string with its expiry time and wraps it as a LoginInformation value.
 */
using System;
using UnityEngine;

namespace Misalia.Portal
{
    [Serializable]
    public class Token
    {
        public string value;
        public DateTime expiresAt;

        public Token(string value, DateTime expiresAt)
        {
            this.value = value;
            this.expiresAt = expiresAt;
        }

        public Token() { }

        public override string ToString() => "{ " + $"value: {value}, expiresAt: {expiresAt}" + " }";
    }

    [Serializable]
    public class LoginToken : LoginInformation<Token>
    {
        public LoginToken(string name, string id) : base(name, id)
        {
            // The token is enabled from construction; the other LoginInformation subclasses shown
            // leave the enabled flag to serialized data.
            _enabled = true;
        }
    }

}
