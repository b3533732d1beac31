/*
 * Carries an article and a bool; NodeMediator ignores any null article it receives.
 */
using G1.Hellink.model;
using strange.extensions.signal.impl;
namespace G1.Hellink.signals.mediation
{
    public class FillArticleSignal : Signal<HellinkArticle, bool>
    {

    }
}
