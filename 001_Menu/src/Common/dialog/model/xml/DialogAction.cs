/*
 * Describes one step of a dialog sequence, as read from XML by XmlSerializer. Type selects the
 * action; the other public fields map to child elements of the same name. Most fields apply only
 * to certain action types.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using UnityEngine;

namespace Common.dialog.model.xml
{
    public class DialogAction
    {
        public ActionTypeEnum Type;
        public float Delay;
        public int Movement;
        public DialogElementEnum Element;
        [XmlArray( "Texts" )]
        [XmlArrayItem( "Text" )]
        public List<string> Texts = new List<string>();
        public string AnimationName;

        //HIDE_ELEMENT
        public HideElementEnum HideElement = HideElementEnum.None;
        //SPAWN_CHARACTER
        public int CharacterId = -1;

        //ScreenShake
        public int StrengthScreenshake;
        // switchmusic
        public string MusicToLaunch;
        //SwitchSound
        public int? Channel;
        /// <summary>
        /// Nullable values stay null when the element is absent from the XML, which keeps "not
        /// given" distinct from zero.
        /// </summary>
        public float? FadeTime;
        public string Mute;
        public string SoundToLaunch;

        //G0Background
        public string SpriteLocation;

        public string HighlightTarget = "";

        public string ClickTarget = "";
        
        //flash
        //flashType
        public int FlashType = 0;

    }
}
