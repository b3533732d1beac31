/*
 * Holds the state of one level. Initialize runs after injection and loads the level and its
 * dialogs, either from the main model's current chapter or, when no main model is bound, from
 * names based on the active scene. KeywordCheck judges the current link and complexity, plays
 * particles and sends the found or failed signal. AddFoundKeyword records finds, adds score scaled
 * by the combo and raises the combo. Other members expose level data, look up articles, keywords
 * and dialogs, and count unfound links.
 */
using System.Collections.Generic;
using System.Linq;
using G1.Hellink.constants;
using G1.Hellink.model.xml;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using G1.Hellink.view.graph;
using Menu.model;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Common.dialog.model.xml;

namespace G1.Hellink.model
{
    //Single class where all data or state of the app should be stored
    public class HellinkModel : IHellinkModel
    {
        /// <summary>
        /// Signals sent from this model: found and failed from KeywordCheck, combo from the
        /// ComboMultiplier setter, score from AddFoundKeyword, and panel with the close animation
        /// names.
        /// </summary>
        [Inject]
        public KeywordFailedSignal failedSignal { get; set;}
        [Inject]
        public KeywordFoundSignal foundSignal { get; set;}
        [Inject]
        public ComboSignal comboSignal { get; set;}

        [Inject]
        public ScoreSignal scoreSignal { get; set;}
        
        
        [Inject] 
        public IInjectionBinder injector { get; set; }

        [Inject]
        public ActivatePanelSignal panelSignal { get; set; }

        /// <summary>
        /// Stays null when the context has no IMainModel binding, which switches Initialize to
        /// names based on the scene.
        /// </summary>
        private IMainModel _mainModel;

        /// <summary>
        /// Multiplies each keyword's score and is raised by one per new find.
        /// </summary>
        private uint comboMultiplier;
        private uint _score;
        private uint nbFaults;
        
        private HellinkLevel level;
        private DialogsModel dialogs;
        private float _TotalTime;
        
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        /// <summary>
        /// Example of the fallback: an active scene "Chapter2" loads the level from XML/Chapter2
        /// and the dialogs from "Chapter2-dialog". KeywordCheck later searches the camera stored in
        /// HellinkCameras.GameCamera for the graph canvas.
        /// </summary>
        [PostConstruct]
        public void Initialize() 
        {
            Debug.Log("HellinkModel.Init");
            try
            {
                // GetInstance throws InjectionException when nothing is bound; catching it lets
                // the scene fallback run.
                _mainModel = injector.GetInstance<IMainModel>();
            }
            catch (InjectionException e)
            {
                Debug.Log("There's no main model in the context " + e.Message);
            }
            HellinkCameras.GameCamera = contextView.GetComponent<Camera>();
            
            if (_mainModel == null)
            {
                Debug.Log("Current Scene " + SceneManager.GetActiveScene().name);
                level = HellinkLevel.Load(SceneManager.GetActiveScene().name);
                dialogs = DialogsModel.Load( SceneManager.GetActiveScene().name + "-dialog");
            }
            else
            {
                level = HellinkLevel.Load(_mainModel.GetCurrentChapter().XmlFile);
                dialogs = DialogsModel.Load(_mainModel.GetCurrentChapter().DialogXmlFile);
            }
            Debug.Log("HellinkTemplateLevel loaded");

            Debug.Log("Keyword to find : " + level.KeywordCount);
        }

        public Common.model.xml.HellinkKeywordColors LevelColors => level.Colors;

        public GraphTemplate GraphTemplate => level.GraphTemplate;

        public uint ComboMultiplier
        {
            get => comboMultiplier;
            // Every assignment dispatches comboSignal, even one that leaves the value unchanged;
            // assigning 1 also plays the combo-break sound.
            set
            {
                comboMultiplier = value;
                
                if (value == 1)
                    Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_ComboCassage);
                
                
                comboSignal.Dispatch(comboMultiplier);
                
            }
        }

        public uint Score => _score;

        /// <summary>
        /// Unsigned subtraction of the found count from the level's keyword count.
        /// </summary>
        public uint RemainingKeywords => level.KeywordCount - (uint)KeywordsFound.Count;

        public List<Keyword> KeywordsFound => keywordsFound;

        private List<Keyword> keywordsFound = new List<Keyword>();
        
        /// <summary>
        /// Duplicates are detected by reference (==), not by Keyword.Equals. A repeated keyword
        /// adds no score and leaves the combo unchanged.
        /// </summary>
        public void AddFoundKeyword(Keyword value)
        {
            if (KeywordsFound.Find(i => i == value) != null)
            {
                Debug.Log("Keyword already found: " + value);
                return;
            }

            Debug.Log("found keyword : " + value);
            KeywordsFound.Add(value);
            
            // The gain uses the multiplier from before it is raised. Example: a keyword with
            // medium complexity 0.5 is worth 5000, so with combo 2 the score rises by 10000 and
            // the combo becomes 3.
            _score += (uint)(G1Constants.GetScoreGainedByKeywordFound(value) * comboMultiplier);
            
            scoreSignal.Dispatch(_score);
            
            //The combo only increase when it's a keyword found
            ComboMultiplier += 1;
        }
        

        /// <summary>
        /// The TMP link the player picked; KeywordCheck and the failure command compare its link
        /// text with keyword words.
        /// </summary>
        public TMP_LinkInfo CurrentSelectedKeyword { get; set; }
        public float CurrentSelectedComplexity { get; set; }
        public Vector3 PosComplexityPanel { get; set; }

        public bool KeywordSelected { get; set; }
        public bool ComplexitySelected { get; set; }

        /// <summary>
        /// Articles are keyed by their KeywordId; returns null when none matches.
        /// </summary>
        public HellinkArticle GetArticle(int id)
        {
            return level.Articles.Find(i => i.KeywordId == id);
        }

        /// <summary>
        /// Throws when the level has no articles.
        /// </summary>
        public HellinkArticle FirstArticle => level.Articles[0];
        public HellinkArticle CurrentArticle { get; set; }

        /// <summary>
        /// Success needs the word and an accepted complexity; the first keyword matching both
        /// wins and the method returns.
        /// </summary>
        public void KeywordCheck()
        {
            // Level order decides which keyword wins when a word belongs to several. A complexity
            // is accepted within isComplexityOk's 0.1 margin.
            foreach (Keyword keyword in level.Keywords)
            {
                if (keyword.HasWord(CurrentSelectedKeyword.GetLinkText()) && keyword.isComplexityOk(CurrentSelectedComplexity))
                {
                    panelSignal.Dispatch(new Vector3(), "CloseSuccess");

                    GameObject _fxG1 = Resources.Load<GameObject>("Feedbacks/SuccessG1_Particles");
                    if (_fxG1 != null)
                    {
                        // The target is the graph node with this keyword's id. Particles start at
                        // PosComplexityPanel, are pushed to z 89 and travel to the node's x and y.
                        NodeView currentNode = HellinkCameras.GameCamera.GetComponentInChildren<GraphCanvasView>().GetNode(keyword.KeywordId);
                     
                        if (currentNode != null)
                        {
                            var nodeTransform = currentNode.transform.position;
                            
                            GameObject sparkleCopy = Object.Instantiate(_fxG1, PosComplexityPanel, Quaternion.identity);
                            sparkleCopy.transform.position = new Vector3(sparkleCopy.transform.position.x, sparkleCopy.transform.position.y, 89);
                            sparkleCopy.GetComponent<MoveScript>()
                                .MoveTo(new Vector3(nodeTransform.x, nodeTransform.y ,sparkleCopy.transform.position.z), MoveScript.TypeMovement.StraigthHor , 1f);
                        }
                    }
                    else
                    {
                        Debug.LogError("Asset not found : Feedbacks/SuccessG1_Particles");
                    }

                    // Carries the keyword id; the return stops the search, so the failure path
                    // below is skipped.
                    foundSignal.Dispatch(keyword.KeywordId);
                    return;
                }
            }

            // The result is too high only when the link names a keyword and the value exceeds its
            // maximum; a non-keyword or a low value both close with the too-low panel. Example:
            // with maximum 0.6, a choice of 0.9 gives CloseFailureTooHigh.
            Keyword selectedKeyword = GetKeyword(CurrentSelectedKeyword.GetLinkText());
            if (selectedKeyword != null && CurrentSelectedComplexity > selectedKeyword.MaximumComplexity)
            {
                panelSignal.Dispatch(new Vector3(), "CloseFailureTooHigh");
            }
            else
            {
                panelSignal.Dispatch(new Vector3(), "CloseFailureTooLow");
            }
            
            GameObject fxFail = Resources.Load<GameObject>("Feedbacks/FailG1_Particles");
            if (fxFail != null)
            {
                // Failure particles start at the mouse position converted to world space through
                // Camera.main, and fly toward a fixed point.
                GameObject sparkleCopy = Object.Instantiate(fxFail, Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
                sparkleCopy.transform.position = new Vector3(sparkleCopy.transform.position.x, sparkleCopy.transform.position.y, 89);
                sparkleCopy.GetComponent<MoveScript>()
                    .MoveTo(new Vector3(4.5f, 0.735f ,sparkleCopy.transform.position.z), MoveScript.TypeMovement.StraigthHor , 1f);
            }
            else
            {
                    Debug.LogError("Asset not found : Feedbacks/FailG1_Particles");
            }

            failedSignal.Dispatch();
            // Every failed check adds one fault here.
            NbFaults += 1;
            Debug.Log("Failed selecting the correct word");
            
        }

        public uint NbFaults
        {
            get=> nbFaults;
            
            set => nbFaults= value;
        }

        /// <summary>
        /// Returns the first keyword holding the word under HasWord's punctuation-insensitive
        /// comparison, or null.
        /// </summary>
        public Keyword GetKeyword(string keyword)
        {
            return level.Keywords.Find(i => i.HasWord(keyword));
        }
        
        /// <summary>
        /// Matches by id and returns null when no keyword has it.
        /// </summary>
        public Keyword GetKeyword(uint id)
        {
            return level.Keywords.Find(i => i.KeywordId == id);
        }

        //returns nb of keywords left
        public int CheckArticleLinks(List<string> links)
        {
            List<Keyword> newKeywordsFound = new List<Keyword>();
            foreach (string link in links)
            {
                Keyword keyword = GetKeyword(link);
                if (keyword != null && !KeywordsFound.Contains(keyword))
                {
                    newKeywordsFound.Add(keyword);
                }
            }

            return newKeywordsFound.Count;
        }

        public float TotalTime
        {
            get => _TotalTime;
            set => _TotalTime = value;
        }

        public uint MaxComboTime
        {
            get => level.MaxComboTime;
        }

        public uint FailureTimeCost
        {
            get => level.FailureTimeCost;
        } 

        public bool IsInterrupted { get; set; }
        
        /// <summary>
        /// Ids come from the level's dialog id fields; DialogsModel does the lookup.
        /// </summary>
        public DialogSequence GetDialogSequence(uint id)
        {
            return dialogs.GetDialog(id);
        }

        /// <summary>
        /// Each of these getters maps an id of -1 or below to null before the lookup.
        /// </summary>
        public DialogSequence GetStartDialog()
        {
            if (level.StartDialogId <= -1) return null;
            return GetDialogSequence((uint)level.StartDialogId);
        }

        public DialogSequence GetNotAKeywordDialog()
        {
            if (level.NotAKeywordDialogId <= -1) return null;
            return GetDialogSequence((uint)level.NotAKeywordDialogId);
        }

        public DialogSequence GetTooLowComplexityDialog()
        {
            if (level.TooLowComplexityDialogId <= -1) return null;
            return GetDialogSequence((uint)level.TooLowComplexityDialogId);
        }

        public DialogSequence GetTooHighComplexityDialog()
        {
            if (level.TooHighComplexityDialogId <= -1) return null;
            return GetDialogSequence((uint)level.TooHighComplexityDialogId);
        }
        
        public Scripts.G1.Hellink.model.xml.QuestionLine QuestionLine => level.QuestionLine;
        
        public bool HasWon { get; set; }

        public DialogSequence FinalWinDialog => GetDialogSequence((uint)level.FinalWinDialogId);

        public string MusicToLaunch()
        {
            return level.LevelMusic;
        }

        public string SecondaryMusicToLaunch()
        {
            return level.SecondaryMusic;
        }

        public float FadeInTime()
        {
            return level.FadeInTime;
        }
        
        public string ChapterTitle()
        {
            return level.ChapterTitle;
        }
        
        public string ChapterNumber()
        {
            return level.ChapterNumber;
        }

        /// <summary>
        /// Returns the keyword ids of the article's links in link order; words with no keyword are
        /// left out and repeats are kept.
        /// </summary>
        public List<int> GetAllArticleLinks(HellinkArticle article)
        {
            List<int> articleLinks = new List<int>();
            
            foreach (string link in article.Links)
            {
                Keyword keyword = GetKeyword(link);
                if (keyword != null)
                {
                    articleLinks.Add(keyword.KeywordId);
                }
            }

            return articleLinks;
        }

        /// <summary>
        /// The article is looked up by its keyword id first.
        /// </summary>
        public List<int> GetAllArticleLinks(int articleId)
        {
            return GetAllArticleLinks(GetArticle(articleId));
        }


        public string LowComplexitySprite => level.LowComplexitySprite;
        public string MidComplexitySprite => level.MidComplexitySprite;
        public string HighComplexitySprite => level.HighComplexitySprite;


    }
}
