/*
 * Models a portal friend as plain public fields and wraps an array of them as a LoginInformation
 * value that can be printed.
 */
using System;
using System.Text;

namespace Misalia.Portal
{
    [Serializable]
    public class Friend
    {
        public string idPortal;
        public string pseudo;
        public string avatarUrl;

        public Friend(string idPortal, string pseudo, string avatarUrl)
        {
            this.idPortal = idPortal;
            this.pseudo = pseudo;
            this.avatarUrl = avatarUrl;
        }

        public Friend() { }

        public override string ToString() => "{ userId: " + idPortal + ", username: " + pseudo + ", avatarUrl: " + avatarUrl + " }";
    }

    [Serializable]
    public class LoginFriendList : LoginInformation<Friend[]>
    {
        public LoginFriendList(string name, string id) : base(name, id) { }

        public override string ToString()
        {
            // Prints each friend on its own line with a trailing comma, so two friends give "[",
            // two "\n{...}," entries and "\n]". An empty array gives "[\n]", and an unset value
            // gives "Null".
            if (TryGet(out Friend[] friends))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("[");
                foreach (var info in friends)
                    sb.Append($"\n{info},");
                sb.Append("\n]");
                return sb.ToString();
            }
            return "Null";
        }
    }

}
