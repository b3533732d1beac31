/*
 * Logs the `color` field and its XML form once at Start, using the nested ColorHolder wrapper and
 * XmlSerializer. Each pointer click then gives the child Text a random HSV color.
 */
using System.IO;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TestMultiTMPPrefab : MonoBehaviour, IPointerClickHandler
{
    public Color color;
    public Text _text;

    public class ColorHolder
    {
        public Color MyColor;
    }

    void Start()
    {
        _text = GetComponentInChildren<Text>();
        
        Debug.Log(color);
        ColorHolder ch = new ColorHolder();
        ch.MyColor = color;
        XmlSerializer xmlSerializer =new XmlSerializer(typeof(ColorHolder));
        using (StringWriter textWriter = new StringWriter())
        {
            xmlSerializer.Serialize(textWriter, ch);
            Debug.Log(textWriter.ToString());
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Uses the `_text` found in Start; if no Text was found there it is null and this line
        // throws.
        _text.color = Random.ColorHSV();
    }
}
