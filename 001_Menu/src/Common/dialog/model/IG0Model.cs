/*
 * Contract for walking dialog sequences: a first sequence, then each following one until null.
 */
using Common.dialog.model.xml;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace Common.dialog.model
{
    public interface IG0Model
    {
        DialogSequence FirstSequence { get; }
        DialogSequence HasNextSequence(DialogSequence sequence);
    }
}
