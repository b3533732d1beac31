/*
 * Declares the G2 level as its commands and mediators use it: the sources and the one being
 * viewed, binders and rules, the player's finds, the dialogs, the music and the counters behind
 * achievements.
 */
using System.Collections.Generic;
using Common.dialog.model.xml;
using Common.model.xml;

namespace G2.Hellink.model
{
    /// <summary>
    /// The G2 level as the commands and mediators see it: sources, rules, the player's finds and
    /// the achievements counters.
    /// </summary>
    public interface IG2Model
    {
        List<HellinkSource> Sources { get; }
        HellinkSource GetSource(uint id);
        /// <summary>
        /// StartCommand dispatches this source's Id as a source icon click, so it is the source
        /// opened first.
        /// </summary>
        HellinkSource GetFirstSource { get; }
        HellinkSource CurrentSource { get; set; }
        HellinkSource NextSource { get; }
        List<HellinkSource> VisitedSources { get; }
        HellinkBinder CurrentBinder { get; set; }
        /// <summary>
        /// Binders are looked up by keyword text.
        /// </summary>
        HellinkBinder GetBinder(string keyword);
        List<HellinkRule> Rules { get; }
        DialogSequence GetRandomFailLine();
        AdversaryLine AssertionLine { get; }
        void ResetHolders();
        List<HellinkBinder> FoundBinders { get; }
        void AddFoundBinder(HellinkBinder binder);
        string SourceButtonPrefab { get; }
        HellinkKeywordColors KeywordColors { get; }
        DialogSequence GetDialog(int dialogId);
        DialogSequence GetFinalWinDialog();
        DialogSequence GetIntroDialog();
        string MusicToLaunch();
        string SecondaryMusicToLaunch();
        float FadeInTime();
        string ChapterTitle();
        string ChapterNumber();
        /// <summary>
        /// TotalTime and TotalErrors are the only settable totals.
        /// </summary>
        float TotalTime { get; set; }
        int TotalErrors { get; set; }
        AchievementModel Achievements { get; }
        /// <summary>
        /// Both counts are uint, so neither can go below zero.
        /// </summary>
        uint CurrentSourceMinorRemaining { get; }
        uint CurrentSourceMajorRemaining { get; }
        void DisableRulesForCurrentSource();
    }
}
