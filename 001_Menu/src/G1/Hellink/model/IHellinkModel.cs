/*
 * Declares what G1 commands and mediators read from and write to the level: its fixed data, the
 * player's running counts, the current selection and the dialogs to play.
 */
using System.Collections.Generic;
using Common.dialog.model.xml;
using Common.model.xml;
using G1.Hellink.model.xml;
using Scripts.G1.Hellink.model.xml;
using TMPro;
using UnityEngine;

namespace G1.Hellink.model
{
    /// <summary>
    /// The level of a G1 chapter and the player's progress in it.
    /// </summary>
    public interface IHellinkModel
    {
        HellinkKeywordColors LevelColors { get; }
        GraphTemplate GraphTemplate { get; }
        QuestionLine QuestionLine { get; }
        /// <summary>
        /// The combo multiplier is the only settable counter here; score and remaining keywords
        /// change through the implementation, and uint keeps all three at zero or above.
        /// </summary>
        uint ComboMultiplier { get; set; }
        uint Score { get; }
        uint RemainingKeywords { get; }
        List<Keyword> KeywordsFound { get; }
        /// <summary>
        /// ArticleTextMediator hands the KeywordsFound list to its view once, at registration.
        /// </summary>
        void AddFoundKeyword(Keyword value);
        /// <summary>
        /// KeywordSelectedCommand sets this, KeywordSelected and PosComplexityPanel together on
        /// each link click.
        /// </summary>
        TMP_LinkInfo CurrentSelectedKeyword { get; set; }
        float CurrentSelectedComplexity { get; set; }
        Vector3 PosComplexityPanel { get; set; }
        bool KeywordSelected { get; set; }
        bool ComplexitySelected { get; set; }
        HellinkArticle GetArticle(int id);
        HellinkArticle FirstArticle { get; }
        HellinkArticle CurrentArticle { get; set; }
        void KeywordCheck();
        uint NbFaults { get; set; }
        /// <summary>
        /// Keywords are looked up either by their text or by their id.
        /// </summary>
        Keyword GetKeyword(string keyword);
        Keyword GetKeyword(uint id);
        int CheckArticleLinks(List<string> links);
        float TotalTime { get; set; }
        DialogSequence GetDialogSequence(uint id);
        DialogSequence GetStartDialog();
        DialogSequence GetNotAKeywordDialog();
        DialogSequence GetTooLowComplexityDialog();
        DialogSequence GetTooHighComplexityDialog();
        bool HasWon { get; set; }
        DialogSequence FinalWinDialog { get; }
        string MusicToLaunch();
        float FadeInTime();
        string ChapterTitle();
        string ChapterNumber();
        List<int> GetAllArticleLinks(HellinkArticle article);
        List<int> GetAllArticleLinks(int articleId);
        string LowComplexitySprite { get; }
        string MidComplexitySprite { get; }
        string HighComplexitySprite { get; }
    }
}
