/*
 * Drives the hint button: a click plays a sound and dispatches Click. A coroutine counts seconds
 * and fires the Animator's "Reset" trigger each time 30 seconds pass without ResetTimer being
 * called.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace G2.Hellink.view.go
{
    public class HintButtonView :View, IPointerClickHandler
    {

        public Signal Click = new Signal();


        private float TimeSinceFoundInconsistency;
        
        public void OnPointerClick( PointerEventData eventData ) {
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_HintClic);
			Click.Dispatch();
		}

        protected override void Awake()
        {
            // Stopping first ensures only one Timer loop runs on this behaviour.
            StopAllCoroutines();
            StartCoroutine( Timer() );
        }

        public void ResetTimer()
        {
            TimeSinceFoundInconsistency = 0f;
        }

        private IEnumerator Timer()
        {
            while( true )
            {
                TimeSinceFoundInconsistency += Time.deltaTime;

                // The counter grows by Time.deltaTime once per frame and is zeroed on firing, so
                // the trigger repeats every 30 seconds.
                if( TimeSinceFoundInconsistency > 30f ) 
                {
                    TimeSinceFoundInconsistency = 0f;
                    GetComponent<Animator>().SetTrigger("Reset");
                    
                }
                
                yield return null;
            }
        }


    }

}
