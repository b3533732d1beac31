/*
 * Holds one rule from level XML with its sub-rules and an Enabled flag that defaults to true.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace G2.Hellink.model
{
    public class HellinkRule
    {

        public uint Id;
        public string Description;
        public string Texture;

        [XmlArray("SubRules")]
        [XmlArrayItem ("SubRule")]
        public List<HellinkSubRule> SubRules = new List<HellinkSubRule>();
        public bool Enabled = true;

        HellinkSubRule GetSubRule(uint subRuleId)
        {
            // Linear search that returns the first sub-rule with the id, or null when none
            // matches.
            foreach ( HellinkSubRule subRule in SubRules )
            {
                if (subRule.Id == subRuleId) {
                    return subRule;
                }
            }

            return null;
        }
    }

}
