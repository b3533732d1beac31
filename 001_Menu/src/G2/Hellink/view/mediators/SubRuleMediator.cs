/*
 * Connects a sub-rule view to the signals. A view click dispatches the view's id with the SubRule
 * element type, and each rules feed sets the view's text from the sub-rule with the same id.
 */
using System.Collections.Generic;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.signals.controller;
using G2.Hellink.signals.mediation;
using strange.extensions.mediation.impl;

namespace G2.Hellink.view.mediators {

	public class SubRuleMediator: Mediator {

		[Inject]
		public SubRuleView view { get; set; }

		[Inject]
		public ViewClickSignal clickSignal { get; set; } 

		[Inject]
		public FeedRulesSignal rulesSignal { get; set; }

        public override void OnRegister() {
			

			this.view.Click.AddListener( viewClick );
			rulesSignal.AddListener( updateView );

		}
        /// <summary>
        /// Removes the listeners added in OnRegister, so a removed view no longer receives rule
        /// feeds.
        /// </summary>
        public override void OnRemove()
        {
            this.view.Click.RemoveListener( viewClick );
            rulesSignal.RemoveListener( updateView );
        }
        public void viewClick() {
			clickSignal.Dispatch( view.Id, SelectableElementType.SubRule );
		}
        public void updateView( List<HellinkRule> rules) {
			
            foreach( var rule in rules)
            {
	            foreach (var subRule in rule.SubRules)
	            {
		            // If several sub-rules share the id, the last one wins, and with no match the
		            // text stays as it was.
		            if (subRule.Id == view.Id)
		            {
			            view.Text = subRule.Description;
		            }

	            }
            }
            

        }
    }

}
