/*
 * Strange mediator between DialogView and the dialog signals. Sequences arriving on
 * displayDialogSignal or setDialogSignal are passed to the view. The view's SequenceFinished event
 * is relayed as dialogEndedSignal. On registration it also copies two flags from the main model,
 * and OnRemove cleans up the view and removes the same three listeners.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;
using Common.dialog.model.xml;
using strange.extensions.injector.api;
using Menu.model;
using Common.signals;
using Common.mousetracking;
using Common.dialog.signal;

namespace Common.dialog.view
{
    /// <summary>
    /// Médiateur pour la boite de dialogue
    /// </summary>
    public class DialogMediator : strange.extensions.mediation.impl.Mediator
	{

	    [Inject]
	    public DisplayDialogSignal displayDialogSignal { get; set; }

	    [Inject]
	    public DialogEndedSignal dialogEndedSignal { get; set; }

	    [Inject]
	    public SetDialogSignal setDialogSignal { get; set; }

	    [Inject]
	    public DialogView view { get; set; }

	    [Inject]
	    public IInjectionBinder injector { get; set; }

	    public override void OnRegister()
	    {
	        displayDialogSignal.AddListener(displayDialog);
	        setDialogSignal.AddListener(setDialog);
	        view.SequenceFinished.AddListener(sequenceFinished);

	        IMainModel mainModel = HellinkUtilities.GetMainModel(injector);
	        
	        // When no main model is found, the view's IsG0 flags keep their defaults.
	        if(mainModel != null)
	        {
	            view.IsG0 = mainModel.IsInDialog;
	            // True when the current chapter is StorySoFar or when the model's IsNextChapterG0
	            // flag is already set.
	            view.IsNextChapterG0 = mainModel.GetCurrentChapter().Type == Menu.constant.GameModeType.StorySoFar || mainModel.IsNextChapterG0;
			}

        }

	    public override void OnRemove()
	    {
	        view.CleanUp();
            displayDialogSignal.RemoveListener(displayDialog);
            setDialogSignal.RemoveListener(setDialog);
            view.SequenceFinished.RemoveListener(sequenceFinished);
        }

	    public void setDialog(DialogSequence dialogSequence)
	    {
	        view.SetStartDialog(dialogSequence);
	    }

        public void displayDialog(DialogSequence sequence)
	    {
            view.DisplaySequence(sequence);
        }

	    public void sequenceFinished()
	    {
	        Debug.Log("Sequence finished here");
            // Any listener of dialogEndedSignal runs synchronously from here.
            dialogEndedSignal.Dispatch();
        }

    }
}
