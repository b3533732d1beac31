/*
 * Holds a dialog sequence read from XML: an Id, flags and an ordered list of actions. XmlIgnore
 * fields exist only at run time. DialogsModel.GetDialog fills Characters, and
 * SpecialActionDispatch is a signal that others listen to.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Scripts.Common.dialog.model.xml;
using strange.extensions.signal.impl;
using System;
using UnityEngine;

namespace Common.dialog.model.xml
{
    public class DialogSequence
    {
        public uint Id;
        public bool Interrupt;
        public bool Special;
        public bool NoAnimEndG0;
        [XmlArray( "Actions" )]
        [XmlArrayItem( "Action" )]
        public List<DialogAction> DialogActions = new List<DialogAction>();
        public string TitleText = null;
        [XmlIgnore]
        public bool HasSpecialActionDispatch => DialogActions.Find(i => i.Type == ActionTypeEnum.SpecialActionDispatch) != null;
        [XmlIgnore]
        public Signal SpecialActionDispatch = new Signal();
        [XmlIgnore]
        public List<CharacterId> Characters = null;

        public string GetCharacterName(int id)
        {
            if (Characters == null)
            {
                // Before GetDialog has attached characters, every name is empty.
                return "";
            }
            
            return Characters.Find(i => i.Id == id).Name;
        }
    }
}
