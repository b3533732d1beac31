/*
 * Drives one rule icon, identified by the view's Id, from signals shared by all icons.
 * FeedRulesSignal sets the icon's text and enabled state from the matching rule.
 * DisplaySubRuleSignal opens its sub-rules only when the rule id matches and closes them
 * otherwise, and HideElementSignal closes them for SubRule or All. ShowRulesSignal shows or hides
 * the whole icon, and clicks go out through ViewClickSignal as a Rule selection.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;
using G2.Hellink.signals.controller;
using G2.Hellink.model;

namespace G2.Hellink.view.mediators
{
    public class RuleIconMediator : Mediator
    {
        [Inject]
        public RuleIconView view { get; set; }

        [Inject]
        public FeedRulesSignal feedRulesSignal { get; set; }

        [Inject]
        public ViewClickSignal viewClickSignal { get; set; }

        [Inject]
        public DisplaySubRuleSignal displaySubRuleSignal { get; set; }

        [Inject]
        public HideElementSignal hideElementSignal { get; set; }

        // Refreshing the view
        [Inject]
        public ShowRulesSignal showRulesSignal { get; set; }

        // Bind the Signal of RuleIconView with a method
        public override void OnRegister()
        {
            view.Click.AddListener(dispatchClick);
            feedRulesSignal.AddListener(updateView);
            displaySubRuleSignal.AddListener(showSubRule);
            hideElementSignal.AddListener(hideElement);
            showRulesSignal.AddListener(showRules);
        }

        // Unbind the Signal, not to have trouble...
        public override void OnRemove()
        {
            view.Click.RemoveListener(dispatchClick);
            feedRulesSignal.RemoveListener(updateView);
            displaySubRuleSignal.RemoveListener(showSubRule);
            hideElementSignal.RemoveListener(hideElement);
            showRulesSignal.RemoveListener(showRules);
        }
    
        public void dispatchClick(uint ruleId)
        {
            // The view's own Id is sent, which equals ruleId because RuleIconView dispatches its
            // Id.
            viewClickSignal.Dispatch(view.Id, SelectableElementType.Rule);
        }

        public void updateView(List<HellinkRule> listHellinkRules)
        {
            // Every rule is scanned. If several rules share this icon's Id the last one wins, and
            // if none match, the view is left unchanged.
            foreach (HellinkRule hellinkRule  in listHellinkRules)
            {
                if (hellinkRule.Id == view.Id)
                {
                    view.Text = hellinkRule.Description;
                    view.Enabled = hellinkRule.Enabled;
                }
            }
        }

        public void showSubRule(uint ruleId)
        {
            // Every icon receives the same signal, so one icon opens while the others close. The
            // ShowSubRules setter ignores requests that match the current state.
            if (view.Id == ruleId)
            {
                view.ShowSubRules = true;
            }
            else
            {
                view.ShowSubRules = false;
            }
        }

        // This one is similar to the previous one
        public void hideElement(SelectableElementType type)
        {
            // ShowSubRules reads the panel's activeSelf, so an icon whose panel is already closing
            // receives another Close trigger.
            if (view.ShowSubRules && (type == SelectableElementType.SubRule || type == SelectableElementType.All))
            {
                view.ShowSubRules = false;
            }
        }

        public void showRules(bool active)
        {
            view.Active = active;
        }
    }
}
