/*
 * Holds the three achievement thresholds and the matching running counters, and each boolean
 * compares one counter to its threshold. Time and errors must stay strictly below their limits,
 * while non-critical binders only need to reach theirs.
 */
using UnityEngine;
using Common.dialog.model.xml;

namespace G2.Hellink.model
{

    public class AchievementModel
    {
        public int SprintMaxTime;
        
        public int NonCriticalBindersToFind;

        public int MaxErrors;
        
        public float CurrentTime;

        public int CurrentNonCriticalBinders;

        public int CurrentErrors;

        public bool SprintOk
        {
            get
            {
                return CurrentTime < SprintMaxTime;
            }
        }

        public bool NonCriticalBindersFound
        {
            get
            {
                return CurrentNonCriticalBinders >= NonCriticalBindersToFind;
            }
        }

        public bool ErrorsOk
        {
            get
            {
                return CurrentErrors < MaxErrors;
            }
        }
    }
}
