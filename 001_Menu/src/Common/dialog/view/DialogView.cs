/*
 * Plays a DialogSequence in the Unity UI: each DialogAction in order and, within an action, each
 * entry of its Texts. DisplaySequence resets the indices and calls _readAction, which handles
 * audio, applies the action by type and then either sets currentDelay or queues an immediate
 * advance in _waitForGUIUpdate. Update counts down the delays of non-text actions and queues
 * advances that OnGUI turns into next(); text actions are revealed a few characters per step
 * through TextMeshPro vertex alpha, and once fully shown NextButton is activated so a click calls
 * next(). next() moves to the next text, then the next action, then _end, which resets state and
 * either dispatches SequenceFinished or, on the IsG0 path, enables the MainCanvas animator
 * instead. While OpenCloseDialog animates the panel, the mustOpen and mustClose flags hold back
 * the text reveal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.dialog.command;
using Common.dialog.model;
using Common.dialog.model.xml;
using Common.dialog.signal;
using Common.dialog.view.text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Common.dialog.view
{
	public class DialogView : global::strange.extensions.mediation.impl.View
	{
		/// <summary>
		/// Dispatched from _end, except on the IsG0 end-animation path; there it only goes out on
		/// the Update after _endAfterAltheiaAnim sets _callEndAfterAnim.
		/// </summary>
		public global::strange.extensions.signal.impl.Signal SequenceFinished = new global::strange.extensions.signal.impl.Signal();

		/// <summary>
		/// Target uniform scale of the speaking character in HighlightCharacterCoroutine. The x
		/// component takes the sign of the current x scale, so a flipped character keeps facing the
		/// same way.
		/// </summary>
		public float CharacterHighlightScale = 1.15f;

		/// <summary>
		/// Target uniform scale of the characters that are not speaking, used by
		/// HideCharacterCoroutine and keeping the same sign rule for x.
		/// </summary>
		public float CharacterSaturateScale = 1f;

		/// <summary>
		/// Seconds for a highlight or dim transition. Progress is elapsed time divided by this
		/// value, so 0.1 s into a 0.2 s transition gives progress 0.5.
		/// </summary>
		public float DurationToSwitchHighlight = 0.2f;

		/// <summary>
		/// Static, so it is shared by every DialogView. DisplaySequence sets it true and _end sets
		/// it false.
		/// </summary>
		public static bool IsRunning;

		/// <summary>
		/// Reveal step size, computed as Mathf.CeilToInt(charPerSecond * deltaTime). At 60 fps, 20
		/// * 0.0167 = 0.33 rounds up to 1 character per step; at 10 fps, 20 * 0.1 = 2 characters.
		/// </summary>
		private int charPerSecond = 20;

		public Image CharacterOne;

		public Image CharacterTwo;

		public Image Dialog_Image;

		public TextMeshProUGUI DialogText;

		public GameObject DialogPanel;

		/// <summary>
		/// Bouton recouvrant toute la zone de texte pour passer à la suite.
		/// </summary>
		public Button NextButton;

		public Image CharacterThree;

		public Image CharacterFour;

		public Image HellinkCharOne;

		public Image HellinkCharTwo;

		public Image HellinkCharThree;

		public Image HellinkCharFour;

		/// <summary>
		/// Reached through DialogElementEnum.Highlight by the element lookups. The clickable
		/// overlay made by _highlightElement is a separate instance loaded from Resources.
		/// </summary>
		public Image Highlight;

		/// <summary>
		/// Colour the speaker is lerped to, applied to both its image and its Hellink image.
		/// </summary>
		public Color CharacterHighlightColor;

		/// <summary>
		/// Colour the other characters are lerped to, and the colour every character gets in _end
		/// when IsG0 is false.
		/// </summary>
		public Color CharacterSaturateColor;

		/// <summary>
		/// Awake replaces any inspector value with the object tagged "Flash". _flash needs it to
		/// carry an Animator.
		/// </summary>
		public GameObject Flash;

		/// <summary>
		/// _hideInterrupt activates it; _bringInterrupt and _end deactivate it.
		/// </summary>
		public GameObject BlockPanel;

		public Text TitleText;

		public Image TitleBackground;

		public GameObject CharacterOneName_Panel;

		/// <summary>
		/// Filled in Awake from the first Text under CharacterOneName_Panel, and stays null when
		/// that panel is not assigned. _displayText skips the name update for speakers one and
		/// three while it is null.
		/// </summary>
		private Text CharacterOneName_Text;

		/// <summary>
		/// Records whether the "Open" trigger was last sent to this name panel, so _displayText
		/// sends Open or Close only when the state changes.
		/// </summary>
		private bool CharacterOneName_isOpen;

		public GameObject CharacterTwoName_Panel;

		private Text CharacterTwoName_Text;

		private bool CharacterTwoName_isOpen;

		/// <summary>
		/// Index into currentAction.Texts. next() advances it within an action, and it returns to 0
		/// whenever the action changes or the sequence ends.
		/// </summary>
		private uint currentTextIndex;

		/// <summary>
		/// Index into currentSequence.DialogActions. Once it is past the end, currentAction yields
		/// null and Update stops doing anything.
		/// </summary>
		private uint currentActionIndex;

		/// <summary>
		/// Seconds left before a non-text action advances. _readAction sets it from action.Delay,
		/// and Update subtracts deltaTime only on frames that are not paused.
		/// </summary>
		private float currentDelay;

		private DialogSequence currentSequence;

		/// <summary>
		/// Characters revealed so far in the current text, counted against the string length,
		/// rich-text tags included. _readText and _end reset it to 0.
		/// </summary>
		private int currentChar;

		private DialogTextBehaviour textBehaviour;

		/// <summary>
		/// True while _changeCharacter fades an image. _buttonClick ignores every click during that
		/// time.
		/// </summary>
		private bool isChangingChar;

		/// <summary>
		/// Set by a click while the text is still being revealed; the next reveal step then shows
		/// the whole text at once.
		/// </summary>
		private bool instantText;

		/// <summary>
		/// False until the current text has been written into DialogText and its per-character
		/// colours captured. It is reset once the reveal is complete, so the next text starts over.
		/// </summary>
		private bool isCharactersColorsSet;

		/// <summary>
		/// Count of queued automatic advances. Update does nothing while it is above 0, and each
		/// OnGUI call removes one and calls next().
		/// </summary>
		private int _waitForGUIUpdate;

		/// <summary>
		/// Seconds between two reveal steps.
		/// </summary>
		private const float TextDisplaySpeed = 0.012f;
		private bool textClickEnableRequested;

		/// <summary>
		/// Stops EnableTextClick from starting more than one 0.5 s wait per text. Setting
		/// textClickEnabled to false clears it.
		/// </summary>
		private bool textClickCoroutineStarted;

		/// <summary>
		/// Original colour of each character, keyed by its index in textInfo. SetVertexAlphaOnTMP
		/// uses it so that showing a character restores its rich-text colour and changes only the
		/// alpha.
		/// </summary>
		private Dictionary<int, Color> currentCharactersColor = new Dictionary<int, Color>();

		/// <summary>
		/// Time left until the next reveal step. Overshoot carries over into the next interval.
		/// </summary>
		private float _textDisplayDelay = TextDisplaySpeed;

		private Image _highlightPrefab;

		/// <summary>
		/// Object whose IPointerClickHandler components are invoked when the highlight overlay is
		/// clicked: the ClickTarget when one is given, otherwise the HighlightTarget.
		/// </summary>
		private GameObject _currentHighlighted;

		/// <summary>
		/// Overlay instantiated over the highlight target. While it exists, a fully shown text
		/// waits for a click on it.
		/// </summary>
		private Image _currentHighlight;

		/// <summary>
		/// Lets _endAfterAltheiaAnim request the SequenceFinished dispatch, which Update then
		/// performs on its next unpaused frame.
		/// </summary>
		private bool _callEndAfterAnim = false;
		/// <summary>
		/// Handle to the running OpenCloseDialog coroutine, kept so that _displayText can stop it
		/// before starting another one.
		/// </summary>
		private UnityEngine.Coroutine _openCloseCoroutine;

		/// <summary>
		/// Connects both click sources, NextButton and the DialogTextBehaviour on Dialog_Image, to
		/// _buttonClick, and starts with clicking disabled. Runs base.Awake last.
		/// </summary>
		protected override void Awake()
		{
			_highlightPrefab = Resources.Load<Image>("Prefab/Highlight");
			Flash = GameObject.FindGameObjectWithTag("Flash");
			NextButton.onClick.AddListener(_buttonClick);
			// Hides NextButton and turns off ReactToMouse on the DialogPanelImage, if one is
			// present, so nothing advances before a text is fully shown.
			textClickEnabled = false;

			if (CharacterOneName_Panel != null)
			{
				CharacterOneName_Text = CharacterOneName_Panel.GetComponentInChildren<Text>();
			}
			if (CharacterTwoName_Panel != null)
			{
				CharacterTwoName_Text = CharacterTwoName_Panel.GetComponentInChildren<Text>();
			}
			// Adds a DialogTextBehaviour to Dialog_Image when none is present, so that clicks on
			// the text area always reach _buttonClick.
			textBehaviour = Dialog_Image.GetComponent<DialogTextBehaviour>();
			if (textBehaviour == null)
			{
				textBehaviour = Dialog_Image.gameObject.AddComponent<DialogTextBehaviour>();
			}
			textBehaviour.Click.AddListener(_buttonClick);

			// _end calls DelayAnimation.Instance. When no instance exists yet, this adds the
			// component to this view's object.
			if (DelayAnimation.Instance == null)
			{
				gameObject.AddComponent<DelayAnimation>();
			}
			base.Awake();
		}

		/// <summary>
		/// Both flags are set for the whole run of OpenCloseDialog. While either one is true,
		/// DisplayProgressivText returns at once, so the text reveal waits for the panel animation.
		/// </summary>
		private bool mustClose = false;
		private bool mustOpen = false;

		/// <summary>
		/// In the editor and in development builds, holding a Control key speeds up time (3x for
		/// left, 5x for right) and clicks on every frame; releasing it restores normal speed. O and
		/// P open and close the panel.
		/// </summary>
		private void Update()
		{
			if (Application.isEditor || Debug.isDebugBuild)
			{
				if (Input.GetKey(KeyCode.LeftControl))
				{
					Time.timeScale = (3f);
					_buttonClick();
				}
				else if (Input.GetKey(KeyCode.RightControl))
				{
					Time.timeScale = (5f);
					_buttonClick();
				}
				if(Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl))
                {
					Time.timeScale = (1f);
                }
				if (Input.GetKeyDown(KeyCode.O))
				{
					OpenDialogPanel();
				}
				else if (Input.GetKeyDown(KeyCode.P))
				{
					CloseDialogPanel();
				}
			}

			// Returning here, before any countdown, freezes delays, the text reveal and the
			// deferred SequenceFinished while the game is paused.
			if (Menu.model.HellinkCameras.InPause)
			{
				return;
			}

			// Runs before the currentSequence check because _end has already set currentSequence
			// to null by the time this flag is set.
			if (_callEndAfterAnim)
            {
				_callEndAfterAnim = false;
				SequenceFinished.Dispatch();
			}

			// Nothing to advance without a sequence or an action. While an advance is queued,
			// waiting for OnGUI keeps the same action from being advanced twice.
			if (currentSequence == null || currentAction == null || _waitForGUIUpdate > 0)
			{
				
				return;
			}
			currentDelay -= (Time.deltaTime);

			// Bring and hide interrupt actions advance when the panel's animation ends
			// (OnDialogAnimationComplete), not after their delay, unless the panel has no animator.
			if (currentAction.Type == ActionTypeEnum.Text)
			{
				// Text actions never advance on their delay; they move on only through
				// _buttonClick or through a click on the highlight overlay.
				DisplayProgressivText();
			}
			else if (currentDelay <= 0 && !((currentAction.Type == ActionTypeEnum.BringInterrupt || currentAction.Type == ActionTypeEnum.HideInterrupt) && DialogPanel != null && DialogPanel.GetComponent<Animator>() != null))
			{
				// Queues the advance for OnGUI and skips the Space check. With Delay 1.5 this
				// happens after about 1.5 s of unpaused frames.
				_waitForGUIUpdate++;
				return;
			}
			// Space acts like a click on the text area.
			if (Input.GetKeyDown(KeyCode.Space))
			{
				_buttonClick();
			}
		}

		/// <summary>
		/// Reveals the current text in steps spaced by TextDisplaySpeed, with at most one step per
		/// frame. The first step loads the text and hides every character. Each later step makes
		/// characters [0, currentChar) visible. Once currentChar is past the string length, the
		/// step either waits for a click on the highlight overlay or enables clicking to continue.
		/// </summary>
		private void DisplayProgressivText()
		{
			if(mustClose || mustOpen)
            {
				return;
            }
			_textDisplayDelay -= (Time.deltaTime);
			if (_textDisplayDelay < 0)
			{
				// Carries the overshoot over. If the delay has reached -0.004, the next one starts
				// at 0.012 - 0.004 = 0.008, which keeps the average spacing at 0.012 s.
				var delay = _textDisplayDelay;
				_textDisplayDelay = TextDisplaySpeed + delay;

				if (!isCharactersColorsSet)
				{
					DialogText.text = currentText;
					// ForceMeshUpdate fills textInfo in this same frame, so characterCount, the
					// colours and the vertex indices read next belong to the new text.
					DialogText.ForceMeshUpdate();
					currentCharactersColor = GetColorFromCharacters(DialogText);

					// Every character is hidden before the first one is shown, so a line never
					// flashes in full.
					SetVertexAlphaOnTMP(0, DialogText.textInfo.characterCount, DialogText.textInfo, false);

					isCharactersColorsSet = true;
				}

				// The bound is the raw string length, tags included, which can exceed
				// characterCount. For a 10-character string, the reveal finishes on the step where
				// currentChar reaches 11.
				if (currentChar <= DialogText.text.Length)
				{
					if (!instantText)
					{
						SetVertexAlphaOnTMP(0, currentChar, DialogText.textInfo, true);

						// For any frame with a positive deltaTime the step is at least 1, because
						// of CeilToInt.
						currentChar += Mathf.CeilToInt(charPerSecond * Time.deltaTime);
					}
					else
					{
						SetVertexAlphaOnTMP(0, DialogText.textInfo.characterCount, DialogText.textInfo, true);
						// Shows everything now. Setting currentChar to Length - 1 lets the
						// following one or two normal steps push it past Length and reach the
						// completion branch.
						currentChar = DialogText.text.Length - 1;
						instantText = false;
					}


				}
				else
				{
					// Runs on every step after the reveal completes, until next() changes the
					// text. Re-showing all characters and re-requesting the click have no further
					// effect after the first time.
					isCharactersColorsSet = false;
					SetVertexAlphaOnTMP(0, DialogText.textInfo.characterCount, DialogText.textInfo, true);
					if (_currentHighlight != null)
					{
						// Collects every UI object under the mouse on a left-button release, then
						// checks whether the highlight overlay is among them.
						if (Input.GetMouseButtonUp(0))
						{
							if (EventSystem.current.IsPointerOverGameObject())
							{
								PointerEventData pointer = new PointerEventData(EventSystem.current);

								pointer.position = Input.mousePosition;

								List<RaycastResult> raycastResults = new List<RaycastResult>();
								EventSystem.current.RaycastAll(pointer, raycastResults);

								foreach (RaycastResult rayResult in raycastResults)
                                {
									if (rayResult.gameObject == _currentHighlight.gameObject)
                                    {
										// !!! le Highlighted doit avoir un IPointerClickHandler pour fonctionner
										foreach (IPointerClickHandler i in _currentHighlighted.GetComponents<IPointerClickHandler>())
										{
											// Button components are skipped; every other handler
											// is called with null event data.
											if (!(i is Button)) { i.OnPointerClick(null); }
										}
										Destroy(_currentHighlight.gameObject);
										_currentHighlight = null;
										_currentHighlighted = null;
										// For texts of 15 or more characters, clicking is enabled
										// first, so the _buttonClick below advances at once. For
										// shorter texts clicking is still disabled, so
										// _buttonClick only sets instantText and a later click
										// advances.
										if (currentText.Length < 15)
										{
											StartCoroutine(EnableTextClick());
										}
										else
										{
											textClickEnabled = true;
										}
										currentChar = 0;
										// Releases the FadeScript.Block placed by
										// _highlightElement.
										FadeScript.Unblock();
										_buttonClick();
										return;
									}
								}
							}
						}
						// Keeps the line on screen until the overlay itself is clicked; clicks
						// elsewhere do nothing.
						return;
					}
					else
					{
						// Texts shorter than 15 characters become clickable only after
						// EnableTextClick's 0.5 s wait; longer ones become clickable immediately.
						if (currentText.Length < 15)
						{
							StartCoroutine(EnableTextClick());
						}
						else
						{
							textClickEnabled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps each index from 0 to characterCount - 1 to the colour TextMeshPro assigned that
		/// character, rich-text colour tags included.
		/// </summary>
		private Dictionary<int, Color> GetColorFromCharacters(TextMeshProUGUI TMPtext)
		{
			var colors = new Dictionary<int, Color>();
			for (int i = 0; i < TMPtext.textInfo.characterCount; i++)
			{
				colors[i] = TMPtext.textInfo.characterInfo[i].color;
			}

			return colors;
		}

		/// <summary>
		/// Sets the alpha of characters startI to endI - 1, end excluded, by writing the vertex
		/// colours of each visible character into its material's mesh, then uploads the colours
		/// once. Characters that are not visible, such as spaces, have no quad and are skipped.
		/// </summary>
		private void SetVertexAlphaOnTMP(int startI, int endI, TMP_TextInfo textInfo, bool visible)
		{
			Color32[] newVertexColors = new Color32[]{ };
			for (int i = startI; i < endI; i++)
			{
				// Rich-text tags make the string longer than characterCount, so endI can pass it.
				if (i >= textInfo.characterCount)
				{
					Debug.Log("BUG alpha des dialogs!");
					continue;
				}

				if (textInfo.characterInfo[i].isVisible)
				{
					var materialIndex = textInfo.characterInfo[i].materialReferenceIndex;
					newVertexColors = textInfo.meshInfo[materialIndex].colors32;

					var c = textInfo.characterInfo[i];
					var Color = new Color();
					if (currentCharactersColor.ContainsKey(i))
					{
						Color = new Color(currentCharactersColor[i].r, currentCharactersColor[i].g, currentCharactersColor[i].b, visible ? 1 : 0);
					}
					else
					{
						Color = new Color(textInfo.textComponent.color.r, textInfo.characterInfo[i].color.g, textInfo.characterInfo[i].color.b, visible ? 1 : 0);
					}
					
					// Each character is a quad: four vertices starting at vertexIndex. All four
					// get the same colour.
					newVertexColors[textInfo.characterInfo[i].vertexIndex] = Color;
					newVertexColors[textInfo.characterInfo[i].vertexIndex + 1] = Color;
					newVertexColors[textInfo.characterInfo[i].vertexIndex + 2] = Color;
					newVertexColors[textInfo.characterInfo[i].vertexIndex + 3] = Color;
				}
			}
			// One upload after the loop covers the changes to every material's mesh.
			textInfo.textComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);
		}

		/// <summary>
		/// Turns clicking on 0.5 s after it starts. A second call made while the flag is set ends
		/// at once, without waiting.
		/// </summary>
		private IEnumerator EnableTextClick()
		{
			if (!textClickCoroutineStarted)
			{
				textClickCoroutineStarted = true;
				yield return new WaitForSeconds(0.5f);
				textClickEnabled = true;
			}
		}
		private void _nextAutomatic()
		{
			Debug.Log("Next Automatic");
			next();
		}


		/// <summary>
		/// A null sequence is ignored. A sequence without characters is shown in title mode: the
		/// first two character images and the dialog panel are hidden and the title is shown. Then
		/// the indices are reset and the first action is read.
		/// </summary>
		public void DisplaySequence(DialogSequence sequence)
		{
			if (sequence == null)
			{
				return;
			}
            if (sequence.Characters.Count == 0)
            {
				CharacterOne.gameObject.SetActive(false);
				CharacterTwo.gameObject.SetActive(false);

				DialogPanel.gameObject.SetActive(false);
				TitleText.gameObject.SetActive(true);
				TitleBackground.gameObject.SetActive(true);
			}

			if (TitleText != null)
			{
				TitleText.text = sequence.TitleText;
			}

			currentSequence = sequence;
			currentTextIndex = 0;
			currentActionIndex = 0;

			if(currentSequence.Interrupt && DialogPanel != null)
            {
				// Moves the panel to sibling index 5 under its parent; later siblings draw over
				// earlier ones in the UI.
				DialogPanel.transform.SetSiblingIndex(5);
				var anim = DialogPanel.GetComponent<Animator>();
				anim.ResetTrigger("Close");
				anim.enabled = true;
				anim.Play("SidekickPanel_Open");
			}

			// May advance further by itself: a BlockClicks action calls next(), and a Delay of -1
			// queues an advance.
			_readAction();
			IsRunning = true;
		}

		/// <summary>
		/// For each character with a StartBaseAnimName, plays that animation on the image slot
		/// matching its Id from 1 to 4 and activates that slot. Any other Id is ignored.
		/// </summary>
		public void SetStartDialog(DialogSequence dialogSequence)
        {
			Debug.Log("SetStartDialog?");
			for (int i = 0; i < dialogSequence.Characters.Count; i++)
            {
				if(!string.IsNullOrEmpty(dialogSequence.Characters[i].StartBaseAnimName))
                {
					switch(dialogSequence.Characters[i].Id)
                    {
						case 1:
							ChangeAnimationCharacter(CharacterOne.gameObject, dialogSequence.Characters[i].StartBaseAnimName);
							break;
						case 2:
							ChangeAnimationCharacter(CharacterTwo.gameObject, dialogSequence.Characters[i].StartBaseAnimName);

							Debug.Log("je change");
							break;
						case 3:
							ChangeAnimationCharacter(CharacterThree.gameObject, dialogSequence.Characters[i].StartBaseAnimName);

							break;
						case 4:
							ChangeAnimationCharacter(CharacterFour.gameObject, dialogSequence.Characters[i].StartBaseAnimName);
							break;
					}
                }
            }
        }

		/// <summary>
		/// Removes only the text-area listener; the NextButton listener added in Awake stays.
		/// </summary>
		public void CleanUp()
		{
			textBehaviour.Click.RemoveListener(_buttonClick);
		}
		/// <summary>
		/// True starts the dim transition and false the highlight transition, each on both the
		/// character and its Hellink image.
		/// </summary>
		private void desaturateCharacter(Image character, bool desaturate, Image Hellink)
		{
			if (desaturate)
			{
				StartCoroutine(HideCharacterCoroutine(character, Hellink));

			}
			else
			{
				StartCoroutine(HighlightCharacterCoroutine(character, Hellink));
			}
		}

		/// <summary>
		/// Null when there is no sequence or the index is past the last action.
		/// </summary>
		private DialogAction currentAction
		{
			get
			{
				if (currentSequence == null || currentActionIndex >= currentSequence.DialogActions.Count)
				{
					return null;
				}
				return currentSequence.DialogActions[(int)currentActionIndex];
			}
		}

		/// <summary>
		/// Empty string when there is no current action; otherwise the entry of Texts at
		/// currentTextIndex.
		/// </summary>
		private string currentText
		{
			get
			{
				if (currentAction == null)
				{
					return "";
				}
				return currentAction.Texts[(int)currentTextIndex];
			}
		}

		/// <summary>
		/// Stored as NextButton's active state, so the button is visible exactly while a click
		/// would advance. Setting false also clears textClickCoroutineStarted, allowing a new
		/// EnableTextClick wait. Setting the value it already has changes nothing else.
		/// </summary>
		private bool textClickEnabled
		{
			get { return NextButton.gameObject.activeSelf; }
			set
			{
				if (value == false)
				{
					textClickCoroutineStarted = false;
				}
				if (value == NextButton.gameObject.activeSelf)
				{
					return;
				}
				NextButton.gameObject.SetActive(value);
				DialogPanelImage dpImage = Dialog_Image.GetComponent<DialogPanelImage>();
				if (dpImage != null)
				{
					dpImage.ReactToMouse = value;
				}
			}
		}

		/// <summary>
		/// Applies the action at currentActionIndex. Clicking is disabled first; then music, mute
		/// and sound are handled, the element's image is enabled, the type-specific handler runs,
		/// and finally Delay decides how the action advances.
		/// </summary>
		private void _readAction()
		{
			var action = currentAction;
			if (action == null)
			{
				return;
			}
			textClickEnabled = false;

			// A null MusicToLaunch leaves the music as it is, an empty one stops it, and any other
			// value starts that track. The channel defaults to 0 and the fade to 0.
			if (action.MusicToLaunch != null)
			{
				if (action.MusicToLaunch != "")
				{
					int channel = 0;
					if (action.Channel.HasValue)
					{
						channel = action.Channel.Value;
					}
					float fade = 0;
					if (action.FadeTime.HasValue)
					{
						fade = action.FadeTime.Value;
					}
					Debug.Log("<color=red>channel : " + channel + "</color>");
					Singleton<MusicManager>.Instance.LaunchMusic(action.MusicToLaunch, channel, fade);
				}
				else
				{
					Singleton<MusicManager>.Instance.StopMusic();
				}
			}

			// Any value other than exactly "false" mutes, because the comparison is
			// case-sensitive: "False" mutes. Unlike music, the channel defaults to 1 here.
			if (action.Mute != null)
			{
				float fade = 0;
				if (action.FadeTime.HasValue)
				{
					fade = action.FadeTime.Value;
				}

				bool mute = true;

				if (action.Mute == "true")
				{
					mute = true;
				}
				else if (action.Mute == "false")
				{
					mute = false;
				}

				int channel = 1;
				if (action.Channel.HasValue)
				{
					channel = action.Channel.Value;
				}
				Singleton<MusicManager>.Instance.Mute(mute, channel, fade);
			}

			if (action.SoundToLaunch != null && action.SoundToLaunch != "")
			{
				Singleton<MusicManager>.Instance.LaunchSound(action.SoundToLaunch);
			}
			//display if not
			Image elementToDisplayImage = _getImage(action.Element);
			// Only the character, Hellink and Highlight slots map to an image. Elements such as
			// DialogBox or TitleText give null and are left as they are.
			if (elementToDisplayImage != null)
			{
				elementToDisplayImage.GetComponent<Image>().enabled = true;
			}

			switch (action.Type)
			{
				case ActionTypeEnum.Animation:
					_animationCharacter(action);
					break;
				case ActionTypeEnum.ChangeSprite:
					_changeSprite(action);
					break;
				case ActionTypeEnum.ChangeCharacter:
					StartCoroutine(_changeCharacter(action));
					break;
				case ActionTypeEnum.Flash:
					_flash(action);
					break;
				case ActionTypeEnum.Pause:
					_pauseFlow(action);
					break;
				case ActionTypeEnum.Shake:
					_shake(action);
					break;
				case ActionTypeEnum.HideElement:
					_hideElement(action);
					break;
				case ActionTypeEnum.Text:
					_displayText(action);
					// The highlight overlay is placed after the text starts, and it holds the
					// advance until the overlay itself is clicked.
					if (action.HighlightTarget != "")
					{
						_highlightElement(action);
					}
					break;
				case ActionTypeEnum.InverseCharacter:
					_inverseCharacter(action);
					break;
				case ActionTypeEnum.SpecialActionDispatch:
					_specialActionDispatch();
					break;
				case ActionTypeEnum.BringInterrupt:
					_bringInterrupt(action);
					break;
				case ActionTypeEnum.HideInterrupt:
					_hideInterrupt(action);
					break;
				case ActionTypeEnum.BlockClicks:
					_blockClicks(action, true);
					return;
				case ActionTypeEnum.UnblockClicks:
					_blockClicks(action, false);
					return;
			}

			// A Delay of -1 advances on the next OnGUI call, without a countdown.
			if (action.Delay == -1)
			{
				_waitForGUIUpdate++;
				return;
			}

			// Update counts this down. Text actions ignore it.
			currentDelay = (action.Delay);
		}

		/// <summary>
		/// This advances immediately, and _readAction returns after it, so the following action
		/// keeps its own delay.
		/// </summary>
		private void _blockClicks(DialogAction action, bool block)
        {
			if (block)
			{
				FadeScript.Block();
			}
			else
			{
				FadeScript.Unblock();
			}
			next();
		}

		/// <summary>
		/// Blocks FadeScript input and places an instance of the Highlight prefab over the target
		/// found by name, under the target's parent, with the same anchors, position and size. When
		/// ClickTarget is set, the overlay stays over HighlightTarget, but a click on it is
		/// forwarded to the ClickTarget object.
		/// </summary>
		private void _highlightElement(DialogAction action)
		{
			if (_highlightPrefab == null)
			{
				_highlightPrefab = Resources.Load<Image>("Prefab/Highlight");
			}

			if (action.HighlightTarget == "")
			{
				next();
			}

			FadeScript.Block();

			_currentHighlight = Instantiate(_highlightPrefab);
			_currentHighlighted = GameObject.Find(action.HighlightTarget);
			Transform targetParent = _currentHighlighted.transform.parent;
			_currentHighlight.transform.SetParent(targetParent);
			RectTransform rt = _currentHighlighted.GetComponent<RectTransform>();

			_currentHighlight.rectTransform.anchoredPosition = rt.anchoredPosition;
			_currentHighlight.rectTransform.anchorMax = rt.anchorMax;
			_currentHighlight.rectTransform.anchorMin = rt.anchorMin;
			// World position is set after the anchors, so the overlay ends up exactly over the
			// target whatever the anchor values are.
			_currentHighlight.rectTransform.position = rt.position;
			_currentHighlight.rectTransform.sizeDelta = rt.sizeDelta;

			if (!string.IsNullOrEmpty(action.ClickTarget))
			{
				_currentHighlighted = GameObject.Find(action.ClickTarget);
			}
		}

		/// <summary>
		/// Activates BlockPanel and closes the panel. When the panel has an Animator, the action
		/// advances once the animation ends; without one, both calls return at once and Update
		/// advances after the action's Delay.
		/// </summary>
		private void _hideInterrupt(DialogAction action)
        {
			if (BlockPanel != null)
			{
				BlockPanel.SetActive(true);
			}
            CloseDialogPanel();
            StartOpenCloseDialogCoroutine();
		}

		/// <summary>
		/// Mirror of _hideInterrupt: hides BlockPanel, opens the panel, and advances when the
		/// panel's animation ends.
		/// </summary>
		private void _bringInterrupt(DialogAction action)
		{
			if (BlockPanel != null)
			{
				BlockPanel.SetActive(false);
			}
			OpenDialogPanel();

			StartOpenCloseDialogCoroutine();
		}

		/// <summary>
		/// Needs an Animator on DialogPanel. Clearing a pending Close trigger keeps it from firing
		/// right after the open starts. The DialogScaler on DialogText is switched to Big.
		/// </summary>
		private void OpenDialogPanel()
        {
			if (DialogPanel == null || DialogPanel.GetComponent<Animator>() == null)
				return;
			DialogPanel.transform.SetSiblingIndex(5);
			DialogPanel.GetComponent<Animator>().enabled = true;

			DialogPanel.GetComponent<Animator>().ResetTrigger("Close");
			DialogPanel.GetComponent<Animator>().Play("SidekickPanel_Open");

			DialogText.GetComponent<DialogScaler>().State = DialogViewState.Big;

		}

		/// <summary>
		/// Closes through the Animator trigger and switches the DialogScaler to Small.
		/// </summary>
		private void CloseDialogPanel()
        {
			if (DialogPanel == null || DialogPanel.GetComponent<Animator>() == null)
				return;
			DialogPanel.GetComponent<Animator>().SetTrigger("Close");

			DialogText.GetComponent<DialogScaler>().State = DialogViewState.Small;
        }

		private void StartOpenCloseDialogCoroutine()
        {
			if (DialogPanel == null || DialogPanel.GetComponent<Animator>() == null)
				return;
			StartCoroutine(OnDialogAnimationComplete());
		}

		/// <summary>
		/// Polls layer 0 every frame until normalizedTime reaches 1, meaning one full play of the
		/// current state, and then advances.
		/// </summary>
		IEnumerator OnDialogAnimationComplete()
		{
			while(DialogPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
				yield return null;
            }
				next();
		}

		/// <summary>
		/// OnGUI can run more than once per frame. Each call removes one queued advance, so a count
		/// of 1 produces exactly one next().
		/// </summary>
		private void OnGUI()
		{
			if (_waitForGUIUpdate > 0)
			{
				_waitForGUIUpdate--;
				_nextAutomatic();
			}
		}

		/// <summary>
		/// Moves to the next text first, then to the next action, then ends. For an action with
		/// Texts [a, b], the first call goes to b through _readText and the second reads the
		/// following action. An action with 0 texts compares 0 &lt; -1, which is false, so it moves
		/// straight on.
		/// </summary>
		private void next()
		{
			if (currentTextIndex < currentAction.Texts.Count - 1)
			{
				currentTextIndex++;
				_readText();
			}
			else if (currentActionIndex < currentSequence.DialogActions.Count - 1)
			{
				currentTextIndex = 0;
				currentActionIndex++;

				_readAction();
			}
			else
			{
				_end();
			}
		}

		/// <summary>
		/// Clears IsRunning and the sequence, resets the indices, the text and clicking, and hides
		/// BlockPanel. When IsG0 is false it also dims every character, shrinks the panel and
		/// triggers its Close.
		/// </summary>
		private void _end()
		{
			IsRunning = false;

			// Read before currentSequence is set to null.
			bool noEndAnim = currentSequence.NoAnimEndG0;
			currentSequence = null;
			if (!IsG0)
			{
				desaturateCharacter(CharacterOne, true, HellinkCharOne);
				desaturateCharacter(CharacterTwo, true, HellinkCharTwo);
				if (CharacterThree != null)
				{
					desaturateCharacter(CharacterThree, true, HellinkCharThree);
				}
				if (CharacterFour != null)
				{
					desaturateCharacter(CharacterFour, true, HellinkCharFour);
				}
				_openCloseCoroutine = StartCoroutine(this.OpenCloseDialog(true, false));
				if (DialogPanel != null && DialogPanel.GetComponent<Animator>() != null)
				{
					DialogPanel.GetComponent<Animator>().SetTrigger("Close");
				}
			}
			currentChar = 0;
			currentActionIndex = 0;
			currentTextIndex = 0;
			DialogText.text = "";
			textClickEnabled = false;
			if (BlockPanel != null)
			{
				BlockPanel.SetActive(false);
			}

			// In this case SequenceFinished is not dispatched here. It goes out only after
			// _endAfterAltheiaAnim is called.
			if (IsG0 && !IsNextChapterG0 && !noEndAnim)
			{
				Debug.Log("Anim End G0");
				DelayAnimation.Instance.KillAll();
				// Stops every coroutine started on this view, including panel fades, character
				// transitions and any pending EnableTextClick.
				StopAllCoroutines();
				
				DelayAnimation.Instance.Wait(new ResumeAfterWaiting(() => 
				{
					GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<Animator>().enabled = true;
				}), 0.5f);
			}
			else
			{
				SequenceFinished.Dispatch();
			}
		}

		/// <summary>
		/// Read only in _end, to choose between the panel close and the MainCanvas animator path.
		/// </summary>
		public bool IsG0 { get; set; }

		public bool IsNextChapterG0 { get; set; }

		/// <summary>
		/// The dispatch happens on the next unpaused Update rather than immediately.
		/// </summary>
		public void _endAfterAltheiaAnim()
		{
			Debug.Log("_endAfterAltheiaAnim");
			_callEndAfterAnim = true;
		}

		/// <summary>
		/// Starts the reveal of the current text from its first character and plays the display
		/// sound. The action's AnimationName and SpriteLocation are applied again for every text,
		/// not only for the first one.
		/// </summary>
		private void _readText()
		{
			currentChar = 0;
			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G0_Affichage_Dialogue);
			if (currentAction.AnimationName != null)
			{
				_animationCharacter(currentAction);
			}
			if (currentAction.SpriteLocation != null)
			{
				// A SpriteLocation starts the fade in _changeCharacter, which plays AnimationName;
				// it does not load the sprite.
				StartCoroutine(_changeCharacter(currentAction));
			}
		}

		/// <summary>
		/// While clicking is enabled and no character is being changed, a click clears the text and
		/// advances. During a text reveal it asks for the whole text to appear instead. Clicks
		/// during _changeCharacter are ignored.
		/// </summary>
		private void _buttonClick()
		{

			if (textClickEnabled && !isChangingChar)
			{
				textClickEnabled = false;
				if (currentAction.Type == ActionTypeEnum.Text)
				{
					// The text is cleared before next(), so the finished line disappears at once.
					// The next text is written on its first reveal step.
					DialogText.text = "";
				}
				next();
				instantText = false;
			}
			else
			if (!textClickEnabled && !isChangingChar && currentAction != null && currentAction.Type == ActionTypeEnum.Text)
			{
				instantText = true;
			}

		}

		/// <summary>
		/// Covers more elements than _getImage: the text box, the panel, the title objects and the
		/// name panels as well. Any other value gives null.
		/// </summary>
		private GameObject _getGameObject(DialogElementEnum elementType)
		{
			GameObject elementToDisplay = null;
			switch (elementType)
			{
				case DialogElementEnum.CharacterOne:
					elementToDisplay = CharacterOne.gameObject;
					break;
				case DialogElementEnum.CharacterTwo:
					elementToDisplay = CharacterTwo.gameObject;
					break;
				case DialogElementEnum.CharacterThree:
					elementToDisplay = CharacterThree.gameObject;
					break;
				case DialogElementEnum.CharacterFour:
					elementToDisplay = CharacterFour.gameObject;
					break;
				case DialogElementEnum.DialogBox:
					elementToDisplay = DialogText.gameObject;
					break;
				case DialogElementEnum.DialogPanel:
					elementToDisplay = DialogPanel;
					break;
				case DialogElementEnum.TitleText:
					elementToDisplay = TitleText.gameObject;
					break;
				case DialogElementEnum.TitleBackground:
					elementToDisplay = TitleBackground.gameObject;
					break;
				case DialogElementEnum.HellinkOne:
					elementToDisplay = HellinkCharOne.gameObject;
					break;
				case DialogElementEnum.HellinkTwo:
					elementToDisplay = HellinkCharTwo.gameObject;
					break;
				case DialogElementEnum.HellinkThree:
					elementToDisplay = HellinkCharThree.gameObject;
					break;
				case DialogElementEnum.HellinkFour:
					elementToDisplay = HellinkCharFour.gameObject;
					break;
				case DialogElementEnum.Highlight:
					elementToDisplay = Highlight.gameObject;
					break;
				case DialogElementEnum.CharacterNameOne:
					elementToDisplay = CharacterOneName_Panel.gameObject;
					break;
				case DialogElementEnum.CharacterNameTwo:
					elementToDisplay = CharacterTwoName_Panel.gameObject;
					break;
				default:
					elementToDisplay = null;
					break;
			}
			return elementToDisplay;
		}

		/// <summary>
		/// Covers only the elements backed by an Image; the rest give null.
		/// </summary>
		private Image _getImage(DialogElementEnum elementType)
		{

			Image elementToDisplayImage = null;
			switch (elementType)
			{
				case DialogElementEnum.CharacterOne:
					elementToDisplayImage = CharacterOne;
					break;
				case DialogElementEnum.CharacterTwo:
					elementToDisplayImage = CharacterTwo;
					break;
				case DialogElementEnum.CharacterThree:
					elementToDisplayImage = CharacterThree;
					break;
				case DialogElementEnum.CharacterFour:
					elementToDisplayImage = CharacterFour;
					break;
				case DialogElementEnum.HellinkOne:
					elementToDisplayImage = HellinkCharOne;
					break;
				case DialogElementEnum.HellinkTwo:
					elementToDisplayImage = HellinkCharTwo;
					break;
				case DialogElementEnum.HellinkThree:
					elementToDisplayImage = HellinkCharThree;
					break;
				case DialogElementEnum.HellinkFour:
					elementToDisplayImage = HellinkCharFour;
					break;
				case DialogElementEnum.Highlight:
					elementToDisplayImage = Highlight;
					break;
				default:
					return null;
			}
			return elementToDisplayImage;
		}

		private void _animationCharacter(DialogAction action)
		{
			GameObject elementToDisplay = _getGameObject(action.Element);

			if (elementToDisplay == null)
			{
				Debug.Log("Image for element type " + action.Element.ToString() + " is null ");
				return;
			}

			ChangeAnimationCharacter(elementToDisplay, action.AnimationName);
		}

		/// <summary>
		/// An empty or null name hides the object and disables its Animator. Any other name
		/// activates the object and plays the state from its start. Objects named "Hellink_Char..."
		/// play "Expression_..." states on layer 1 and all other states on layer 0.
		/// </summary>
		private void ChangeAnimationCharacter(GameObject character, string animationName)
		{
			bool hideCharacter = string.IsNullOrEmpty(animationName);

			Animator anim = character.GetComponent<Animator>();

			character.SetActive(!hideCharacter);

			if (anim != null)
			{
				anim.enabled = (!hideCharacter);

				if (!hideCharacter)
				{
					int layerIndex = 0;
					if (character.name.StartsWith("Hellink_Char") && animationName.StartsWith("Expression_"))
					{

						layerIndex = 1;
					}

					anim.Play(animationName, layerIndex, 0);
				}
			}
		}

		/// <summary>
		/// Resources.Load returns null for a path it cannot find, which leaves the image enabled
		/// but without a sprite.
		/// </summary>
		private void _changeSprite(DialogAction action)
		{
			Debug.Log("Change Sprite for Char : " + action.Element.ToString() + "; Path : " + action.SpriteLocation);
			Image elementToDisplay = _getImage(action.Element);

			if (elementToDisplay == null)
			{
				Debug.Log("Image for element type " + action.Element.ToString() + " is null ");
				return;
			}

			elementToDisplay.enabled = true;
			elementToDisplay.sprite = Resources.Load<Sprite>(action.SpriteLocation);
		}

		/// <summary>
		/// Fades the element's alpha out by 0.15 per frame (from 1, about 7 frames), plays
		/// AnimationName, waits 0.2 s, then fades back in unless AnimationName is empty. Clicks are
		/// ignored throughout.
		/// </summary>
		private IEnumerator _changeCharacter(DialogAction action)
		{
			isChangingChar = true;
			Image elementToDisplay = _getImage(action.Element);

			if (elementToDisplay == null)
			{
				Debug.Log("Image for element type " + action.Element.ToString() + " is null ");
				isChangingChar = false;
				yield break;
			}

			elementToDisplay.enabled = true;

			float speedFade = 0.15f;
			float speedScale = 0.08f;
			if (action.Element == DialogElementEnum.CharacterTwo || action.Element == DialogElementEnum.CharacterFour)
			{
				speedScale = -speedScale;
			}
			while (elementToDisplay.color.a > 0)
			{
				elementToDisplay.color = elementToDisplay.color - new Color(0, 0, 0, speedFade);
				yield return null;
			};
			_animationCharacter(action);
			yield return new WaitForSeconds(0.2f);
			if(action.AnimationName != "")
            {
				while (elementToDisplay.color.a < 1)
				{
					elementToDisplay.color = elementToDisplay.color + new Color(0, 0, 0, speedFade);
					yield return null;
				}
			}		

			isChangingChar = false;
		}

		/// <summary>
		/// Disabling and re-enabling the Animator restarts it. The trigger name is the FlashType
		/// number as text, so FlashType 3 sets "3", and "1" is used when FlashType is 0 or less.
		/// </summary>
		private void _flash(DialogAction action)
		{
			Debug.Log("call Flash animation here");
			Flash.GetComponent<Animator>().enabled = false;
			Flash.GetComponent<Animator>().enabled = true;
			if (action.FlashType > 0)
			{
				Flash.GetComponent<Animator>().SetTrigger(action.FlashType.ToString());
			}
			else
			{
				Flash.GetComponent<Animator>().SetTrigger("1");
			}
		}

		/// <summary>
		/// Only logs. The pause itself comes from the action's Delay, as for any non-text action.
		/// </summary>
		private void _pauseFlow(DialogAction action)
		{
			Debug.Log("_pauseFlow");
		}

		private void _shake(DialogAction action)
		{
			Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G0_MES_Choc);
			// Strengths 1 to 4 map to Weak, Medium, Strong and VeryStrong; any other value uses
			// Shake() without a type.
			if (action.StrengthScreenshake == 4)
				Singleton<ShakeScript>.Instance.Shake(ShakeScript.ScreenshakeTypes.VeryStrong);
			else if (action.StrengthScreenshake == 3)
				Singleton<ShakeScript>.Instance.Shake(ShakeScript.ScreenshakeTypes.Strong);
			else if (action.StrengthScreenshake == 2)
				Singleton<ShakeScript>.Instance.Shake(ShakeScript.ScreenshakeTypes.Medium);
			else if (action.StrengthScreenshake == 1)
				Singleton<ShakeScript>.Instance.Shake(ShakeScript.ScreenshakeTypes.Weak);
			else
				Singleton<ShakeScript>.Instance.Shake();
		}

		private void _hideElement(DialogAction action)
		{

			GameObject elementToDisplay = _getGameObject(action.Element);
			if (elementToDisplay == null)
			{
				Debug.Log("GameObject for element type " + action.Element.ToString() + " is null ");
				return;

			}
			Debug.Log("appeler animation d'apparition");
			// The element is active only for HideElementEnum.Show; every other value deactivates
			// it.
			elementToDisplay.SetActive(action.HideElement == HideElementEnum.Show);
		}

		private void _inverseCharacter(DialogAction action)
		{
			GameObject elementToDisplay = _getGameObject(action.Element);

			if (elementToDisplay == null)
			{
				Debug.Log("GameObject for element type " + action.Element.ToString() + " is null ");
				return;
			}
			// Mirrors the element by negating its x scale. The highlight transitions read this
			// sign, so the flip survives them.
			elementToDisplay.transform.localScale = new Vector3(-1 * elementToDisplay.transform.localScale.x, elementToDisplay.transform.localScale.y, elementToDisplay.transform.localScale.z);
		}

		/// <summary>
		/// The element may be null or a Hellink image, which matches none of the four characters;
		/// in that case every character is dimmed.
		/// </summary>
		private void _desaturateAllExcept(Image character)
		{
			if (CharacterOne != null)
			{
				desaturateCharacter(CharacterOne, CharacterOne != character, HellinkCharOne);
			}
			if (CharacterTwo != null)
			{
				desaturateCharacter(CharacterTwo, CharacterTwo != character, HellinkCharTwo);
			}
			if (CharacterThree != null)
			{
				desaturateCharacter(CharacterThree, CharacterThree != character, HellinkCharThree);
			}
			if (CharacterFour != null)
			{
				desaturateCharacter(CharacterFour, CharacterFour != character, HellinkCharFour);
			}
		}

		private Image _getCharacterFromEnum(DialogElementEnum element)
		{
			switch (element)
			{
				case DialogElementEnum.CharacterOne:
					return CharacterOne;
				case DialogElementEnum.CharacterTwo:
					return CharacterTwo;
				case DialogElementEnum.CharacterThree:
					return CharacterThree;
				case DialogElementEnum.CharacterFour:
					return CharacterFour;
				case DialogElementEnum.HellinkOne:
					return HellinkCharOne;
				case DialogElementEnum.HellinkTwo:
					return HellinkCharTwo;
				case DialogElementEnum.HellinkThree:
					return HellinkCharThree;
				case DialogElementEnum.HellinkFour:
					return HellinkCharFour;
				case DialogElementEnum.Highlight:
					return Highlight;
			}
			return null;
		}

		/// <summary>
		/// Highlights the speaker and dims the others, restarts the panel animation, updates the
		/// name panels and starts the reveal. Any panel animation still running is first snapped to
		/// its end state, so the new one starts from settled values.
		/// </summary>
		private void _displayText(DialogAction action)
		{
			_desaturateAllExcept(_getCharacterFromEnum(action.Element));

			if(_openCloseCoroutine != null)
            {
				StopOpenCloseDialogCoroutine();
				StopCoroutine(_openCloseCoroutine);
				_openCloseCoroutine = null;
			}

			// The first Text action of the sequence, or action 0, only opens the panel; later Text
			// actions close it to alpha 0 and reopen it. With actions [Animation, Text, Text],
			// index 1 only opens and index 2 closes and reopens.
			if (currentSequence.DialogActions.IndexOf(currentSequence.DialogActions.First(x => x.Type == ActionTypeEnum.Text)) == currentActionIndex || currentActionIndex == 0)
			{
				_openCloseCoroutine = StartCoroutine(OpenCloseDialog(false, true));
			}
			else
            {
				_openCloseCoroutine = StartCoroutine(OpenCloseDialog(true, true));
			}
			// A CharacterId of -1 is replaced by the speaker slot from 1 to 4. Other elements keep
			// -1.
			int characterId = currentAction.CharacterId;
			if (characterId == -1)
			{
				if (action.Element == DialogElementEnum.CharacterOne)
					characterId = 1;
				else if (action.Element == DialogElementEnum.CharacterTwo)
					characterId = 2;
				else if (action.Element == DialogElementEnum.CharacterThree)
					characterId = 3;
				else if (action.Element == DialogElementEnum.CharacterFour)
					characterId = 4;
			}

			// Speakers one and three share the first name panel, and speakers two and four the
			// second. Showing one panel closes the other.
			if (CharacterOneName_Text != null && (action.Element == DialogElementEnum.CharacterOne || action.Element == DialogElementEnum.CharacterThree))
            {
				CharacterOneName_Text.text = currentSequence.GetCharacterName(characterId);
				if(!CharacterOneName_isOpen)
                {
					CharacterOneName_Panel.GetComponent<Animator>().SetTrigger("Open");
					CharacterOneName_isOpen = true;
                }
				if (CharacterTwoName_isOpen)
				{
					CharacterTwoName_Panel.GetComponent<Animator>().SetTrigger("Close");
					CharacterTwoName_isOpen = false;
				}

			}
			else if(CharacterTwoName_Text != null && (action.Element == DialogElementEnum.CharacterTwo || action.Element == DialogElementEnum.CharacterFour))
            {
				CharacterTwoName_Text.text = currentSequence.GetCharacterName(characterId);
				if (!CharacterTwoName_isOpen)
				{
					CharacterTwoName_Panel.GetComponent<Animator>().SetTrigger("Open");
					CharacterTwoName_isOpen = true;
				}
				if (CharacterOneName_isOpen)
				{
					CharacterOneName_Panel.GetComponent<Animator>().SetTrigger("Close");
					CharacterOneName_isOpen = false;
				}
			}

			_readText();
		}

		/// <summary>
		/// When CharacterThree is assigned, moves the speaker to sibling index 8 so it draws over
		/// the others. Each frame the scale is lerped from its current value, which eases it out,
		/// and the colour is lerped from its start value. When progress passes 1, both are set to
		/// their final values.
		/// </summary>
		private IEnumerator HighlightCharacterCoroutine(Image character, Image Hellink)
		{
			var startTime = Time.timeSinceLevelLoad;
			if (CharacterThree != null)
			{
				character.transform.SetSiblingIndex(8);

			}
			int XDir = 1;
			if (character.transform.localScale.x < 0)
			{
				XDir = -1;
			}

			Vector3 startScale = character.transform.localScale;
			Color startColor = character.color;

			while (true)
			{
				var progress = (Time.timeSinceLevelLoad - startTime) / DurationToSwitchHighlight;

				character.transform.localScale = new Vector3(Mathf.Lerp(character.transform.localScale.x, CharacterHighlightScale * XDir, progress), Mathf.Lerp(character.transform.localScale.y, CharacterHighlightScale, progress), Mathf.Lerp(character.transform.localScale.z, CharacterHighlightScale, progress));
				if (Hellink != null)
				{
					// The Hellink scale is lerped from the character's scale already updated this
					// frame, so it trails the character slightly.
					Hellink.transform.localScale = new Vector3(Mathf.Lerp(character.transform.localScale.x, CharacterHighlightScale * XDir, progress), Mathf.Lerp(character.transform.localScale.y, CharacterHighlightScale, progress), Mathf.Lerp(character.transform.localScale.z, CharacterHighlightScale, progress));
				}

				character.color = new Color(Mathf.Lerp(startColor.r, CharacterHighlightColor.r, progress), Mathf.Lerp(startColor.g, CharacterHighlightColor.g, progress), Mathf.Lerp(startColor.b, CharacterHighlightColor.b, progress), Mathf.Lerp(startColor.a, CharacterHighlightColor.a, progress));
				if (Hellink != null)
				{
					Hellink.color = new Color(Mathf.Lerp(startColor.r, CharacterHighlightColor.r, progress), Mathf.Lerp(startColor.g, CharacterHighlightColor.g, progress), Mathf.Lerp(startColor.b, CharacterHighlightColor.b, progress), Mathf.Lerp(startColor.a, CharacterHighlightColor.a, progress));
				}

				if (progress > 1)
				{
					break;
				}

				yield return null;
			}

			character.transform.localScale = new Vector3(XDir * CharacterHighlightScale, CharacterHighlightScale, CharacterHighlightScale);
			if (Hellink != null)
			{
				Hellink.transform.localScale = new Vector3(CharacterHighlightScale * XDir, CharacterHighlightScale, CharacterHighlightScale);
			}

			character.color = CharacterHighlightColor;
			if (Hellink != null)
			{
				Hellink.color = CharacterHighlightColor;
			}
		}

		/// <summary>
		/// Same transition as HighlightCharacterCoroutine, but towards the dim scale and colour and
		/// without reordering siblings.
		/// </summary>
		private IEnumerator HideCharacterCoroutine(Image character, Image Hellink)
		{
			var startTime = Time.timeSinceLevelLoad;

			int XDir = 1;
			if (character.transform.localScale.x < 0)
			{
				XDir = -1;
			}

			Vector3 startScale = character.transform.localScale;
			Color startColor = character.color;

			while (true)
			{
				var progress = (Time.timeSinceLevelLoad - startTime) / DurationToSwitchHighlight;

				character.transform.localScale = new Vector3(Mathf.Lerp(character.transform.localScale.x, CharacterSaturateScale * XDir, progress), Mathf.Lerp(character.transform.localScale.y, CharacterSaturateScale, progress), Mathf.Lerp(character.transform.localScale.z, CharacterSaturateScale, progress));
				if (Hellink != null)
				{
					Hellink.transform.localScale = new Vector3(Mathf.Lerp(character.transform.localScale.x, CharacterSaturateScale * XDir, progress), Mathf.Lerp(character.transform.localScale.y, CharacterSaturateScale, progress), Mathf.Lerp(character.transform.localScale.z, CharacterSaturateScale, progress));
				}

				character.color = new Color(Mathf.Lerp(startColor.r, CharacterSaturateColor.r, progress), Mathf.Lerp(startColor.g, CharacterSaturateColor.g, progress), Mathf.Lerp(startColor.b, CharacterSaturateColor.b, progress), Mathf.Lerp(startColor.a, CharacterSaturateColor.a, progress));
				if (Hellink != null)
				{
					Hellink.color = new Color(Mathf.Lerp(startColor.r, CharacterSaturateColor.r, progress), Mathf.Lerp(startColor.g, CharacterSaturateColor.g, progress), Mathf.Lerp(startColor.b, CharacterSaturateColor.b, progress), Mathf.Lerp(startColor.a, CharacterSaturateColor.a, progress));
				}

				if (progress > 1)
				{
					break;
				}

				yield return null;
			}

			character.transform.localScale = new Vector3(XDir * CharacterSaturateScale, CharacterSaturateScale, CharacterSaturateScale);

			if (Hellink != null)
			{
				Hellink.transform.localScale = new Vector3(CharacterSaturateScale * XDir, CharacterSaturateScale, CharacterSaturateScale);
			}

			character.color = CharacterSaturateColor;

			if (Hellink != null)
			{
				Hellink.color = CharacterSaturateColor;
			}
		}

		/// <summary>
		/// Hides the text, then animates Dialog_Image. The close phase shrinks the scale by (0.01,
		/// 0.03, 0.01) and lowers alpha by 0.15 each frame until alpha reaches 0 when opening
		/// follows, or 0.4 for a close only; then it waits 0.15 s. The open phase grows and fades
		/// in until alpha reaches 1, then sets scale 1 and alpha 1. Clearing the flags at the end
		/// lets the text reveal resume.
		/// </summary>
		private IEnumerator OpenCloseDialog(bool pMustClose = true, bool pMustOpen = true)
        {
			mustOpen = pMustOpen;
			mustClose = pMustClose;
			
			float speedFade = 0.15f;
			float speedScale = 0.01f;

			DialogText.color = new Color(DialogText.color.r, DialogText.color.g, DialogText.color.b, 0);
			if (pMustClose)
			{
				float valueAlpha = pMustClose && pMustOpen ? 0 : 0.4f;
				while (Dialog_Image.color.a > valueAlpha)
				{
					Dialog_Image.transform.localScale = new Vector3(Dialog_Image.transform.localScale.x - speedScale, Dialog_Image.transform.localScale.y - speedScale * 3, Dialog_Image.transform.localScale.z - speedScale * 1);
					Dialog_Image.color = Dialog_Image.color - (new Color(0, 0, 0, speedFade));
					yield return null;
				}
				yield return new WaitForSeconds(0.15f);
			}

			if (pMustOpen)
			{
				while (Dialog_Image.color.a < 1)
				{
					Dialog_Image.transform.localScale = new Vector3(Dialog_Image.transform.localScale.x + speedScale, Dialog_Image.transform.localScale.y + speedScale * 3, Dialog_Image.transform.localScale.z + speedScale * 1);
					Dialog_Image.color = Dialog_Image.color + (new Color(0, 0, 0, speedFade));
					yield return null;
				}
				Dialog_Image.transform.localScale = Vector3.one;
				Dialog_Image.color = new Color(Dialog_Image.color.r, Dialog_Image.color.g, Dialog_Image.color.b, 1);
			}
			
			DialogText.color = new Color(DialogText.color.r, DialogText.color.g, DialogText.color.b, 0.99f);

			mustClose = false;
			mustOpen = false;
		}

		/// <summary>
		/// Does nothing when no panel animation is running. Otherwise it shows the text and snaps
		/// the panel to the animation's end state: alpha 0.4 at scale (0.93, 0.79, 0.93) for a
		/// close only, or alpha 0.99 at scale 1 when opening. The flags are left set, since the
		/// OpenCloseDialog started next overwrites them.
		/// </summary>
		private void StopOpenCloseDialogCoroutine()
        {
			if (!mustClose && !mustOpen)
				return;
            DialogText.color = new Color(DialogText.color.r, DialogText.color.g, DialogText.color.b, 0.99f);
			if (mustClose && !mustOpen)
			{
				Dialog_Image.color = new Color(Dialog_Image.color.r, Dialog_Image.color.g, Dialog_Image.color.b, 0.4f);
				Dialog_Image.transform.localScale = new Vector3(0.93f, 0.79f, 0.93f);
			}
			if (mustOpen)
			{
				Dialog_Image.color = new Color(Dialog_Image.color.r, Dialog_Image.color.g, Dialog_Image.color.b, 0.99f);
				Dialog_Image.transform.localScale = Vector3.one ;
			}
		}

		/// <summary>
		/// Fires the sequence's own signal. The action then advances after its Delay, like any
		/// other non-text action.
		/// </summary>
		private void _specialActionDispatch()
		{
			currentSequence.SpecialActionDispatch.Dispatch();
		}
	}
}
