/*
 * Serves as the game state for one chapter, loading the level and its dialogs at construction.
 * Other code then moves through sources by setting CurrentSource, selects a binder and a sub-rule,
 * and records found binders, time and errors. Binder lookups and remaining counts read
 * CurrentSource, so it must be set before they are used. Found binders feed the non-critical
 * counter in the achievement model, whose thresholds come from the level file.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using G2.Hellink.constants;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine;
using Common.model.xml;
using Common.dialog.model.xml;

namespace G2.Hellink.model
{
    public class HellinkG2Model : IG2Model
    {
        [Inject]
        public strange.extensions.injector.api.IInjectionBinder injector { get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView {get;set;}

        /// <summary>
        /// Replaced as a whole by Initialize and by GenerateFakeSources, and every level-backed
        /// member reads through it.
        /// </summary>
        HellinkG2Level level;
        
        private List<HellinkSource> _visitedSources = new List<HellinkSource>();

        /// <summary>
        /// Shared across all sources for the whole chapter, unlike each source's own list of found
        /// critical binders.
        /// </summary>
        private List<HellinkBinder> foundBinders = new List<HellinkBinder>();

        DialogsModel dialogs;

        private AchievementModel _achievements;

        public bool showedFinalWinDialog = false;
        [PostConstruct]
        public void Initialize()
        {
            Debug.Log("HellinkModel.Init");

            // Getting the main model throws InjectionException when it is not bound, and that is
            // caught so the scene can run on its own.
            Menu.model.IMainModel mainModel = null;
			try{
				mainModel = injector.GetInstance<Menu.model.IMainModel>();
			}catch ( strange.extensions.injector.impl.InjectionException exception ) {
				Debug.Log( "There's no main model in the context " + exception.Message );
			}

            Menu.model.HellinkCameras.GameCamera = contextView.GetComponentInParent<Camera>();          

            // Without a main model, file names come from the active scene, so a scene named
            // "Chapter1" loads level "Chapter1" and dialogs "Chapter1-dialog".
            if (mainModel == null)
			{
                Debug.Log("Current Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name );
                level = HellinkG2Level.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                dialogs = DialogsModel.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "-dialog" );
            }
			else
			{
                level = HellinkG2Level.Load(mainModel.GetCurrentChapter().XmlFile);
                dialogs = DialogsModel.Load(mainModel.GetCurrentChapter().DialogXmlFile);
            }


            Debug.Log("HellinkTemplateLevel loaded");

            // Only thresholds are copied here, so the current time, errors and binder count start
            // at zero.
            _achievements = new AchievementModel();

            _achievements.MaxErrors = level.MaxErrors;
            _achievements.NonCriticalBindersToFind = level.NonCriticalBindersToFind;
            _achievements.SprintMaxTime = level.SprintMaxTime;
        }
        
        /// <summary>
        /// List of Sources
        /// </summary>

        public List<HellinkSource> Sources
        {
            get
            {
                return level.sources;
            }
        }

        public HellinkSource GetSource(uint id)
        {
            return level.sources.Find(i => i.Id == id);
        }

        public HellinkSource GetFirstSource
        {
            get
            {
                // Requires at least one source, because an empty list throws
                // ArgumentOutOfRangeException.
                return level.sources[0];
            }
        }

        public HellinkSource CurrentSource
        {
            get;set;
        }

        public HellinkSource NextSource
        {
            get
            {
                // IndexOf gives -1 when CurrentSource is null or not in the list, which yields the
                // first source. With three sources, index 0 yields the second source and index 2
                // yields null.
                int indexOfCurrent =  level.sources.IndexOf(CurrentSource);
                if (indexOfCurrent < level.sources.Count - 1)
                {
                    return level.sources[indexOfCurrent + 1];
                }
                return null;
            }
        }

        /// <summary>
        /// List of Binders
        /// </summary>

        public HellinkBinder CurrentBinder{get;set;}

        public List<HellinkSource> VisitedSources
        {
            get
            {
                return _visitedSources;
            }
        }

        public HellinkBinder GetBinder( string keyword )
        {
            // Uses the same pattern as CleanKeyword, so link text "keyword," matches a binder
            // whose keyword is "keyword". The first match in the current source wins, and no match
            // gives null.
            string cleanedUp = Regex.Replace (keyword,@"[^\w\d]","");
            return CurrentSource.binders.Find( i => i.CleanKeyword == cleanedUp );
        }

        public HellinkBinder GetBinder( uint id )
        {
            return CurrentSource.binders.Find(i => i.Id == id );
        }

        /// <summary>
        /// List of Subrules
        /// </summary>

        public HellinkSubRule CurrentSelectedSubRule {get;set;}

        public List<HellinkRule> Rules
        {
            get
            {
                return level.rules;
            }
        }

        
        public HellinkRule GetRule(uint id )
        {
            return  level.rules.Find(i => i.Id == id);
        }



        /// <summary>
        /// Searches rules in list order and returns the first sub-rule with that id, so an id
        /// shared across rules resolves to the earliest rule.
        /// </summary>
        public HellinkSubRule GetSubRule( uint id )
        {
            foreach( HellinkRule rule in level.rules)
            {
                var subRule = rule.SubRules.Find(i => i.Id == id);
                if (subRule != null) return subRule;
            }
        
            Debug.Log("Could not find sub rule with id: " + id);
            return null;
        }

        public DialogSequence GetRandomFailLine()
        {
            // Requires CurrentBinder. With no ids, an empty sequence is returned instead of a
            // dialog lookup.
            if( CurrentBinder.FailureAdversaryLines.Count == 0 ) return new DialogSequence();
            if( CurrentBinder.FailureAdversaryLines.Count == 1 ) return GetDialog( (int)CurrentBinder.FailureAdversaryLines[0] );
            // Random.Range with int arguments excludes the upper bound, so three ids give an index
            // of 0, 1 or 2.
            return GetDialog( (int)CurrentBinder.FailureAdversaryLines[Random.Range(0,CurrentBinder.FailureAdversaryLines.Count)] );
        }

        public AdversaryLine AssertionLine
        {
            get
            {
                return level.AssertionLine;
            }
        }

        public void ResetHolders()
        {
            CurrentBinder = null;
            CurrentSelectedSubRule = null;
        }

        public List<HellinkBinder> FoundBinders
        {
            get
            {
                return foundBinders;
            }
        }

        public void AddFoundBinder(HellinkBinder binder)
        {
            // Compares by reference, so a binder is counted once however many times it is
            // reported, and only a new non-critical binder raises the achievement counter.
            if (foundBinders.Find ( i => i == binder) == null)
            {
                Debug.Log("Binder " + binder.Keyword + " has not been found before");
                foundBinders.Add(binder);
                if (!binder.IsCritical) _achievements.CurrentNonCriticalBinders++;
            }
            else
            {
                Debug.Log("Binder " + binder.Keyword + " has been found already");
            }
        }

        public string SourceButtonPrefab
        {
            get
            {
                return level.SourceButtonPrefab;
            }
        }

        public HellinkKeywordColors KeywordColors
        {
            get
            {
                return level.Colors;
            }
        }


        public DialogSequence GetDialog( int dialogId )
        { 
           // The int is converted unchecked, so a -1 default such as a binder's WinDialogId
           // becomes 4294967295 before the lookup.
           return dialogs.GetDialog((uint)dialogId);
        }

        public DialogSequence GetFinalWinDialog()
        {
            return dialogs.GetDialog( (uint)level.FinalWinDialog );
        }

        public DialogSequence GetIntroDialog()
        {
            return dialogs.GetDialog( (uint)level.IntroDialogId );
        }


        public void GenerateFakeSources()
        {
            // Discards the loaded level, while dialogs and achievement thresholds keep their
            // values from Initialize.
            level = new HellinkG2Level();

            AdversaryLine fail1 = new AdversaryLine();
            fail1.Line = "You missed, idiot";
            fail1.Texture = "AdversaryHappy";

            AdversaryLine fail2 = new AdversaryLine();
            fail2.Line = "You got me here...";
            fail2.Texture = "AdversaryAngry";


            HellinkSource source1 = new HellinkSource();
            source1.ArticleContent = "LOREM IPsqldqj lksqjd qlkdj qdhq lksdjlskjdlqskjd lqkd qlskdj qlkdsj";
            source1.Id = 0;

            HellinkBinder binder1 = new HellinkBinder();
            binder1.Keyword = "IPsqldqj";

            HellinkBinder binder2 = new HellinkBinder();
            binder2.HasRule = true;
            binder2.RuleId = 0; // Auteur du Sujet
            binder2.Keyword = "lksdjlskjdlqskjd";

            source1.binders.Add(binder1);
            source1.binders.Add(binder2);

            level.sources.Add(source1);

            HellinkRule rule1 = new HellinkRule();
            rule1.Description = "Auteur";

            HellinkSubRule subrule1 = new HellinkSubRule();
            subrule1.Description = "L'auteur doit être nommé";
            subrule1.Id = 0;
            rule1.SubRules.Add(subrule1);

            level.rules.Add(rule1);

            // Writes under Application.dataPath as Proto_G2/Level.xml, overwriting any file
            // already there.
            level.Save("Proto_G2/Level");

        }

        /// <summary>
        /// This getter and the ones after it read the level loaded in Initialize, so they give
        /// values only after construction.
        /// </summary>
        public string MusicToLaunch ()
		{
            return level.LevelMusic;
        }

        public string SecondaryMusicToLaunch ()
		{
            return level.SecondaryMusic;
        }

        public float FadeInTime ()
		{
            return level.FadeInTime;
        }

        public string ChapterTitle ()
		{
            return level.ChapterTitle;
        }

        public string ChapterNumber ()
		{
            return level.ChapterNumber;
        }

        // ACHIEVEMENTS
        
        public float TotalTime
        {
            get
            {
                return _achievements.CurrentTime;
            }
            set
            {
                _achievements.CurrentTime = value;
            }
        }

        public int TotalErrors
        {
            get
            {
                return _achievements.CurrentErrors;
            }
            set
            {
                _achievements.CurrentErrors = value;
            }
        }
        /// <summary>
        /// Read-only; AddFoundBinder raises it for each new non-critical binder.
        /// </summary>
        public int TotalNonCriticalBinders
        {
            get
            {
                return _achievements.CurrentNonCriticalBinders;
            }
        }

        public AchievementModel Achievements
        {
            get
            {
                return _achievements;
            }
        }

        public uint CurrentSourceMinorRemaining
        {
            get
            {
                // Counts binders of the current source that carry a rule, are not critical and are
                // not yet found. With two such binders of which one is found, the result is 1.
                return  (uint)CurrentSource.binders.FindAll( (HellinkBinder i) => {
                    return  !FoundBinders.Contains(i) && i.HasRule && !i.IsCritical;
                } ).Count; 
            }
        }
        
        public uint CurrentSourceMajorRemaining
        {
            get
            {
                // Same count as above, limited to critical binders.
                return  (uint)CurrentSource.binders.FindAll( (HellinkBinder i) => {
                    return  !FoundBinders.Contains(i) && i.HasRule && i.IsCritical;
                } ).Count; 
            }
        }

        public void DisableRulesForCurrentSource()
        {
            // Parses the source's comma-separated id list again on each call, before the rules are
            // compared against it.
            CurrentSource.InitDisabledRules();

            foreach (var rule in level.rules)
            {
                // Every rule is enabled first, so rules disabled for an earlier source come back.
                // With DisabledRules "2,5", rules 2 and 5 end disabled and all others enabled.
                rule.Enabled = true;
                foreach (var id in CurrentSource.DisabledRulesId)
                {
                    if (rule.Id == id)
                    {
                        rule.Enabled = false;
                        Debug.Log("Disabling Rule ID : " + rule.Id + " name: " + rule.Description);
                    }
                }
            }
                
        }

    }

}
