/*
 * Models a UE with a code, a name and an unregistered flag, and wraps an array of UE as a
 * printable LoginInformation value.
 */
using System;
using System.Text;

namespace Misalia.Portal
{
    [Serializable]
    public class UE
    {
        public string UE_CODE;
        public string UE_name;
        public bool unregistered;

        public UE(string UE_CODE, string UE_name, bool unregistered)
        {
            this.UE_CODE = UE_CODE;
            this.UE_name = UE_name;
            this.unregistered = unregistered;
        }

        public UE() { }

        /// <summary>
        /// The unregistered flag is left out of the printed form.
        /// </summary>
        public override string ToString() => "UE_CODE: " + UE_CODE + ", UE_name: " + UE_name;
    }

    [Serializable]
    public class LoginUEList : LoginInformation<UE[]>
    {
        public LoginUEList(string name, string id) : base(name, id) { }

        public override string ToString()
        {
            // Uses the same layout as the friend list: one "\n{ue}," per entry between "[" and
            // "\n]", or "Null" when unset.
            if (TryGet(out UE[] ues))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("[");
                foreach (var info in ues)
                    sb.Append($"\n{info},");
                sb.Append("\n]");
                return sb.ToString();
            }
            return "Null";
        }
    }

}
