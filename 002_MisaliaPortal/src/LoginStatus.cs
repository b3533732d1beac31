/*
 * Stores the portal status as a string and maps it to StatusType by uppercased name.
 */
using System;
using UnityEngine;

namespace Misalia.Portal
{
    public enum StatusType
    {
        STUDENT, TEACHER, ADMIN, DEVELOPER
    }
    [Serializable]
    public class LoginStatus : LoginInformation<string>
    {
        public LoginStatus(string name, string id) : base(name, id) { }

        public bool TryGetStatusTypeValue(out StatusType status)
        {
            status = StatusType.STUDENT;
            // "teacher" becomes "TEACHER" and parses to TEACHER. An unset or unknown value returns
            // false with STUDENT, so GetStatusTypeValue returns STUDENT in that case too.
            if (TryGet(out string strStatus) && Enum.TryParse(strStatus.ToUpper(), out status))
                return true;
            
            return false;
        }
        public StatusType GetStatusTypeValue
        {
            get
            {
                TryGetStatusTypeValue(out StatusType info);
                return info;
            }
        }

        public override string ToString()
        {
            if (TryGet(out string status))
                status = status.ToUpper();

            return status;
        }
    }
}
