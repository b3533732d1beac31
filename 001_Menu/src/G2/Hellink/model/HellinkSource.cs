/*
 * Represents one article from level XML with its binders, and tracks at runtime which critical
 * binders were found and which rule ids are disabled for it. Found critical binders drive
 * AllCriticalBindersFound and NextCriticalBinder. DisabledRulesId stays null until
 * InitDisabledRules parses the DisabledRules string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace G2.Hellink.model
{
    public class HellinkSource
    {
        public uint Id;

        public string IconTitle;
        public string IconTexture;

        [XmlArray("Binders")]
        [XmlArrayItem ("Binder")]
        public List<HellinkBinder> binders = new List<HellinkBinder>();

        public string LayoutType;
        public string ProviderName;
        public string ArticleContent;
        
        public string DisabledRules;

        [XmlIgnore]
        List<uint> disabledRulesId;
        [XmlIgnore]
        public List<HellinkBinder> foundBinders = new List<HellinkBinder>();

        public int WinDialogId = -1;

        [XmlIgnore]
        int criticalBinderCount
        {
            get
            {
                return binders.FindAll( (HellinkBinder i) => { return i.IsCritical; } ).Count;    
            }
        } 

        [XmlIgnore]
        public List<uint> DisabledRulesId
        {
            get
            {
                return disabledRulesId;
            }
        }

        public void AddFoundBinder(HellinkBinder binder)
        {
            // Non-critical binders are ignored, and a binder already in the list is not added
            // twice.
            if (binder.IsCritical &&  !foundBinders.Contains(binder)) foundBinders.Add(binder);
        }

        public bool AllCriticalBindersFound()
        {
            Debug.Log("Critical Binder Count : " + criticalBinderCount);
            // A source without critical binders counts as complete, while a source with 2 critical
            // binders needs 2 found.
            return foundBinders.Count == criticalBinderCount || criticalBinderCount == 0;
        }

        public HellinkBinder NextCriticalBinder
        {
            get
            {
                foreach (HellinkBinder binder in binders)
                {
                    if (!foundBinders.Contains(binder) && binder.IsCritical) return binder;
                }
                return null;
            }
        }

        public void InitDisabledRules()
        {
            disabledRulesId = new List<uint>();

            // A missing value leaves an empty list. An empty string instead splits into one empty
            // item, which uint.Parse rejects with a FormatException.
            if (DisabledRules == null) return;

            string[] arr = DisabledRules.Split(',');
            Debug.Log("arr : " + arr);
            foreach (var item in arr)
            {
                // uint.Parse accepts surrounding spaces, so "1, 4" gives ids 1 and 4.
                disabledRulesId.Add(uint.Parse(item));
            }
        }
    }

}
