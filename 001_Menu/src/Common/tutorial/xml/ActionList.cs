using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using System;
using Common.model.xml;
using Common.tutorial.actions;
using Scripts.Common.tutorial.actions;

namespace Common.tutorial.xml
{
    /// <summary>
    /// Liste des actions de tutorial, parsée d'un fichier XML
    /// </summary>
    public class ActionList
    {
        /// <summary>
        /// Liste des actions, sous forme de template seulement. Les actions ne sont pas initialisées ici !
        /// </summary>
        [XmlArray("Actions")]
        [XmlArrayItem("Action")]
        public List<ActionTemplate> Actions = new List<ActionTemplate>();


        /// <summary>
        /// La liste "réelle" des actions de Tutorial, initialisée à partir de la liste de template
        /// </summary>
        [XmlIgnore]
        private List<IAction> _actions = new List<IAction>();


        /// <summary>
        /// Couleurs des keywords d'Hellink
        /// </summary>
        public HellinkKeywordColors Colors;

        /// <summary>
        /// Load a list of Action from an XML files
        /// </summary>
        /// <param name="xmlName"></param>
        /// <returns></returns>
        public static ActionList Load(string xmlName)
        {
            // xmlName is a path under Resources/XML without an extension. A missing asset makes ta
            // null and the next line throws.
            Debug.Log("Loading Tuto XML : " + xmlName);
            var ta = Resources.Load("XML/" + xmlName, typeof(TextAsset)) as TextAsset;
            return new XmlSerializer(typeof(ActionList)).Deserialize(new StringReader(ta.text)) as ActionList;
        }

        /// <summary>
        /// Initialise la liste des actions réelles à partir du template
        /// </summary>
        public void Initialize()
        {
            // Call this once after Load. The templates look up GameObjects by name, so those
            // objects must already be loaded. An action that fails to build is stored as null, so
            // indices stay aligned with the XML.
            Actions.ForEach(action => _actions.Add(getActionFromTemplate(action)));
        }

        /// <summary>
        /// L'index de l'action en cours
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
        }

        /// <summary>
        /// L'index de l'action en cours
        /// </summary>
        [XmlIgnore]
        private int _currentIndex = 0;

        /// <summary>
        /// L'action en cours en fonction du currentIndex, ou action nulle si l'index actuel est supérieur au nombre d'actions dans la liste
        /// </summary>
        [XmlIgnore]
        public IAction CurrentAction
        {
            get
            {
                if (_currentIndex < _actions.Count)
                {
                    return _actions[_currentIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Passe à l'action suivante (incrémente le currentIndex) si elle existe, et retourne l'action courante (peut retourner null si currentIndex a complètement dépassé le nombre d'actions dans la liste)
        /// </summary>
        [XmlIgnore]
        public IAction NextAction
        {
            get
            {
                // Stops at the last action: the index never goes past Count - 1, and null is
                // returned at the end without advancing. For 3 actions, the calls give index 1,
                // then 2, then null.
                if (_currentIndex < _actions.Count - 1)
                {
                    _currentIndex++;
                    return CurrentAction;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Initialise et retourne une action à partir d'un template d'action
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private IAction getActionFromTemplate(ActionTemplate template)
        {
            GameObject templateElement = null;
            if (template.Element != null)
            {
                // FindObjectsOfTypeAll also returns inactive objects and assets, so elements that
                // are hidden at start can still be targeted. The first object whose name matches
                // wins.
                var elements = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
                templateElement = elements.ToList().FirstOrDefault(x => x.name == template.Element);
                if (templateElement == null)
                {
                    Debug.LogError("Could not find GameObject with name " + template.Element);
                    return null;
                }
            }
            switch (template.Type)
            {
                case TutoActionType.Active:
                    // Value must be "true" or "false" (any case). Anything else makes bool.Parse
                    // throw.
                    return new ActiveAction(templateElement, bool.Parse(template.Value));
                case TutoActionType.Animation:
                    return new AnimationAction(templateElement, template.Value);
                case TutoActionType.Click:
                    return new ClickAction(templateElement);
                case TutoActionType.FeedText:
                    return new FeedTextAction(templateElement, template.Value);
                case TutoActionType.FeedTMP:
                    return new FeedTMPAction(templateElement, template.Value);
                case TutoActionType.Highlight:
                    return new HighlightAction(templateElement);
                case TutoActionType.Keyword:
                    return new KeywordAction(template.Value);
                case TutoActionType.SetComboBar:
                    // Parsed with the invariant culture, so the XML always uses "." as the decimal
                    // separator, whatever the player's locale.
                    return new SetComboBarAction(float.Parse(template.Value,System.Globalization.CultureInfo.InvariantCulture));
                case TutoActionType.FeedArticle:
                    return new FeedArticleAction(templateElement,template.Value);
                case TutoActionType.Wait:
                    return new WaitAction(float.Parse(template.Value, System.Globalization.CultureInfo.InvariantCulture));
                case TutoActionType.KeywordRightClick:
                    return new KeywordRightClickAction(template.Value);
                case TutoActionType.StopAnimation:
                    return new StopAnimationAction(templateElement);
                case TutoActionType.PlaySound:
                // Both types share one action, and the flag picks music over a one-shot sound.
                case TutoActionType.PlayMusic:
                    return new PlaySoundAction(template.Value,template.Type == TutoActionType.PlayMusic);
                case TutoActionType.EndTutorial:
                    return new EndTutorialAction();
            }

            // An unknown type gives null, the same as a missing element.
            return null;
            
        }
    }
}
