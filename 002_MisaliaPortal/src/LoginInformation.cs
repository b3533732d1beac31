using UnityEngine;

namespace Misalia.Portal
{
    public abstract class LoginInformation<T> where T : class
    {
        protected string _name; //Editor property
        public bool Enabled => _enabled;
        [SerializeField] protected bool _enabled; //Informs if this information value can be downloaded
        public string Id => _id;
        [SerializeField] protected string _id; //Name used to get the information from json

        public void Set_EditorOnly(string id, bool enabled)
        {
#if UNITY_EDITOR
            _id = id;
            _enabled = enabled;
#endif
        }

        protected LoginInformation() { }

        protected LoginInformation(string name, string id)
        {
            _name = name;
            _id = id;
        }

        public bool TryGet(out T information)
        {
            if (_information != null)
            {
                information = _information;
                return true;
            }
            information = null;
            return false;
        }

        public T Get
        {
            get
            {
                TryGet(out T info);
                return info;
            }
        }

        public void Set(T information)
        {
            _information = information;
        }

        private T _information { get; set; }

        public override string ToString()
        {
            if (TryGet(out T info))
                return info.ToString();

            return "Null";
        }
        public void Clear() => _information = null;
    }
}
