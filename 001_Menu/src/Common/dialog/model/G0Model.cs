/*
 * Loads the G0 dialog XML once, right after injection, and walks its sequences in list order.
 * Initialize registers the camera above the context view as the game camera. It takes the XML file
 * from the current chapter of the main model, or from the scene name plus "-dialog", then shows
 * the background named in the XML. FirstSequence looks up Id 0, and HasNextSequence returns the
 * sequence after the given one.
 */
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace Common.dialog.model
{
    public class G0Model : IG0Model
    {
        [Inject]
        public IInjectionBinder injector { get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject contextView { get; set; }

        private DialogsModel dialogsModel;

        [PostConstruct]
        public void Initialize()
        {
            Debug.Log("G0Model.Init");

            Menu.model.IMainModel mainModel = null;

            // A missing main model is tolerated and only logged. In that case the dialog XML is
            // picked by scene name, as a scene played on its own.
            try
            {
                mainModel = injector.GetInstance<Menu.model.IMainModel>();
            }
            catch (InjectionException e)
            {
                Debug.Log("There's no main model in the context " + e.Message);
            }
            // Stored in a static field, so other code reading HellinkCameras.GameCamera sees this
            // camera once the model is built.
            Menu.model.HellinkCameras.GameCamera = contextView.GetComponentInParent<Camera>();
           
            dialogsModel = DialogsModel.Load(mainModel != null ? mainModel.GetCurrentChapter().DialogXmlFile : UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "-dialog");
            Debug.Log("Dialog G0 model loaded ");
            // Requires a G0ContextView component on the context view object.
            contextView.GetComponent<Scripts.Common.dialog.G0ContextView>().activateBackground(dialogsModel.Background);
        }

        public DialogSequence FirstSequence
        {
            get
            {
                return dialogsModel.GetDialog(0);
            }
        }

        public DialogSequence HasNextSequence(DialogSequence sequence)
        {
            // With Ids 0, 5 and 7 in that order: 5 is at index 1, 1 < 2, so Id 7 is returned; 7 is
            // at index 2, so null is returned. A sequence not in the list gives -1, which returns
            // the first entry.
            int sequenceLoc = dialogsModel.DialogSequences.IndexOf(sequence);
            if (sequenceLoc < dialogsModel.DialogSequences.Count - 1)
            {
                // The next sequence goes through GetDialog so its character list is attached.
                return dialogsModel.GetDialog(dialogsModel.DialogSequences[sequenceLoc + 1].Id);
            }
            return null;
        }
    }
}
