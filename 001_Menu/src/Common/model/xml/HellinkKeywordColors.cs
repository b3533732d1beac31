/*
 * Keyword colours stored as hex strings for XML serialization, with XmlIgnore properties that
 * parse the matching string again on every access.
 */
using UnityEngine;
using System.Globalization;
using System.Xml.Serialization;

namespace Common.model.xml
{
	public class HellinkKeywordColors
	{
	    public string HoverHex;
	    public string DisabledHex;
	    public string FoundHex;
	    public string DefaultHex;
	    public string LowComplexityHex;
	    public string HighComplexityHex;

	    [XmlIgnore]
	    public Color Hover => hexToColor(HoverHex);

	    [XmlIgnore]
	    public Color Disabled => hexToColor(DisabledHex);

	    [XmlIgnore]
	    public Color Found => hexToColor(FoundHex);

	    [XmlIgnore]
	    public Color Default => hexToColor(DefaultHex);

	    [XmlIgnore]
	    public Color LowComplexity => hexToColor(LowComplexityHex);

	    [XmlIgnore]
	    public Color HighComplexity => hexToColor(HighComplexityHex);

	    /// <summary>
	    /// A value of 0 gives LowComplexity and 1 gives HighComplexity; Color.Lerp clamps values
	    /// outside that range.
	    /// </summary>
	    public Color GetLerped(float value)
	    {
	        return Color.Lerp(LowComplexity, HighComplexity, value);
	    }

	    /// <summary>
	    /// Strips "0x" and "#", then reads RRGGBB and an optional AA. Example: "#FF8000" gives r
	    /// 255, g 128, b 0, a 255, and "FF800080" gives alpha 128. Fewer than six digits makes
	    /// Substring throw.
	    /// </summary>
	    private static Color hexToColor(string hex)
	    {
	        hex = hex.Replace("0x", "");
	        hex = hex.Replace("#", "");

	        byte a = 255;
	        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
	        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
	        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
	        if (hex.Length == 8)
	        {
	            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
	        }

            return new Color32(r, g, b, a);
	    }
	}
}
