/*
 * One findable keyword from the level XML: its accepted spellings, id, accepted complexity range
 * and a flag that wins the game when it is found. It matches words, checks a complexity against
 * its range with a margin, and counts as equal by id.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;

namespace G1.Hellink.model
{
    public class Keyword : IEquatable<Keyword>
    {
        [XmlArray("Words"), XmlArrayItem("Word")]
        public List<string> Words = new List<string>();

        public int KeywordId;

        public float MinimumComplexity;
        public float MaximumComplexity;
        
        //If last article keyword
        public bool Winning;


        /// <summary>
        /// -1 means not yet computed, and the midpoint is cached on the first read. Example: a
        /// range of 0.2 to 0.6 gives 0.4.
        /// </summary>
        private float mediumComplexity = -1;
        public float MediumComplexity {
            get {
                if (mediumComplexity == -1)
                {
                    mediumComplexity =
                        MinimumComplexity + (MaximumComplexity - MinimumComplexity) / 2;
                }
                return mediumComplexity;
            }
        }

        public bool isComplexityOk(float complexityValue)
        {
            // There is a margin of 0.1 on both sides, so a range of 0.4 to 0.6 accepts 0.3 through
            // 0.7.
            if (complexityValue <= this.MaximumComplexity +0.1 && complexityValue >= this.MinimumComplexity -0.1)
                return true;
            return false;
        }

        public bool HasWord(string keyword)
        {
            foreach (string word in Words)
            {
                if (word == null || keyword == null) 
                {
                    Debug.LogError("GNAAAAA");
                    continue;
                }
                
                // Each non-word character becomes a comma before comparing, so "New-York" and "New
                // York" match; case still matters.
                if (Regex.Replace(keyword, @"[^\w\d]", ",") ==
                    Regex.Replace(word, @"[^\w\d]", ","))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares KeywordId only; List.Contains uses this.
        /// </summary>
        public bool Equals(Keyword other)
        {
            return KeywordId == other.KeywordId;
        }

        public override string ToString()
        {
            // KeywordFoundCommand reads the text between the first brackets, so the first word
            // must stay inside them.
            return "Keyword first word: [" + (Words.Count > 0 ? Words[0] : "N/A") + "]" +" id:" + KeywordId + " complexity:" + MinimumComplexity + "<x<" + MaximumComplexity;
        }
    }
}
