using G1.Hellink.model;
using UnityEngine;

namespace G1.Hellink.constants
{
    public static class G1Constants
    {
        //Score gained for finding a word
        public static int GetScoreGainedByKeywordFound(Keyword keyword)
        {
            // The band comes from the midpoint of the keyword range: below 0.33 gives 1000, below
            // 0.66 gives 5000, anything else 10000.
            if (keyword.MediumComplexity < 0.33)
                return 1000;
            else if (keyword.MediumComplexity < 0.66)
                return 5000;
            return 10000;
        }
        
        //the xml levels default color when text generated
        public static Color32 DefaultKeywordColor = Color.blue;
        
        public static string XmlPath = "Levels/Proto_G1/XML/";
    }
}
