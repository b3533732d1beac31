/*
 * Checks the consent dialog shown on connecting to the portal. A guest sees the anonymous policy
 * with a single OK button. A signed-in player sees the institution policy, or the guest policy
 * when there is no institution, with an accept button, plus a refuse button only in the
 * guest-policy case. Dialog builds the panel and links its controller before each connect. The
 * answer is stored through XAPIConfig and read back after a restart, when the dialog then stays
 * hidden.
 */
using System.Collections.Generic;
using System.Reflection;
using Misalia.Portal;
using Misalia.Xapi;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Hellink.Tests.Xapi
{
	public class ConsentTest : XapiTest
	{
		/// <summary>
		/// A portal whose player has signed in (the sign-in server is not rebuilt).
		/// </summary>
		public class SignedInPortal : PortalManager_NoLogin
		{
			/// <summary>
			/// Passes an empty data dictionary, so no user fields come from the sign-in itself; the
			/// university name is set on the model beforehand instead.
			/// </summary>
			public void SignIn() => CallOnConnectAsUser(new Dictionary<string, object>());
		}

		/// <summary>
		/// The consent panel (hidden) and its controller, as the scene holds them.
		/// </summary>
		private static EULAContainer Dialog()
		{
			EULAContainer dialog = new GameObject("EULA").AddComponent<EULAContainer>();
			dialog.descriptionText = Add<TextMeshProUGUI>(dialog.gameObject, "Description");
			dialog.acceptButton = Add<Button>(dialog.gameObject, "Accept");
			dialog.declineButton = Add<Button>(dialog.gameObject, "Decline");
			Add<TextMeshProUGUI>(dialog.acceptButton.gameObject, "Label");
			Add<TextMeshProUGUI>(dialog.declineButton.gameObject, "Label");
			// Hidden at first, so an open dialog in the tests can only come from the controller
			// showing it.
			dialog.gameObject.SetActive(false);
			EULAController controller = new GameObject("Consent").AddComponent<EULAController>();
			// _eulaContainer is private and set by reflection to link the controller to this
			// dialog before the next frame runs.
			typeof(EULAController).GetField("_eulaContainer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, dialog);
			Frames();
			return dialog;
		}

		/// <summary>
		/// Reads the first TextMeshProUGUI under the button, which is the "Label" child added in
		/// Dialog.
		/// </summary>
		private static string Label(Button button) => button.GetComponentInChildren<TextMeshProUGUI>().text;

		[Fact]
		public void AGuestIsToldOfTheAnonymousDataAndTheAnswerIsReplayedAtTheNextStart()
		{
			StartXapi();
			EULAContainer dialog = Dialog();
			PortalManager.Instance.ConnectAsGuest();
			Assert.True(dialog.gameObject.activeSelf);
			Assert.Equal(EULAManager.GetAnonymousPolicy().Result, dialog.descriptionText.text);
			Assert.False(dialog.acceptButton.gameObject.activeSelf);
			Assert.Equal("OK", Label(dialog.declineButton));
			Assert.False(Manager.isReadyToSendData);

			// For a guest the decline button is the OK acknowledgement: it closes the dialog and
			// allows sending while IsWeakAnonym stays false.
			Click(dialog.declineButton);
			Assert.False(dialog.gameObject.activeSelf);
			Assert.True(Manager.isReadyToSendData);
			Assert.False(StatementMisaliaConnection.Instance.IsWeakAnonym);

			Restart();
			dialog = Dialog();
			PortalManager.Instance.ConnectAsGuest();
			// After the restart the stored answer is found, so the dialog stays closed and sending
			// is ready at once.
			Assert.False(dialog.gameObject.activeSelf);
			Assert.True(Manager.isReadyToSendData);
			Assert.True(XAPIConfig.TryGettingUserEULA(out bool accepted));
			Assert.False(accepted);
		}

		[Theory]
		[InlineData("Université de Test")]
		[InlineData(null)]
		public void ASignedInPlayerReadsTheInstitutionOrGuestPolicyAndAccepts(string university)
		{
			SignedInPortal portal = new GameObject("Portal").AddComponent<SignedInPortal>();
			// null leaves the university unset and expects the guest policy with a visible refuse
			// button; a name expects that institution's policy and a hidden decline button.
			if (university != null)
			{
				portal.Model.UniversityName.Set(university);
			}
			StartXapi();
			EULAContainer dialog = Dialog();
			portal.SignIn();

			string policy = university != null ? EULAManager.GetConsorPolicy(university).Result : EULAManager.GetGuestPolicy().Result;
			Assert.Equal(policy, dialog.descriptionText.text);
			Assert.Equal("autoriser", Label(dialog.acceptButton));
			Assert.Equal(university == null, dialog.declineButton.gameObject.activeSelf);
			if (university == null)
			{
				Assert.Equal("refuser", Label(dialog.declineButton));
			}

			Click(dialog.acceptButton);
			Assert.False(dialog.gameObject.activeSelf);
			// Accepting turns IsWeakAnonym on and stores true as the user's answer.
			Assert.True(StatementMisaliaConnection.Instance.IsWeakAnonym);
			Assert.True(XAPIConfig.TryGettingUserEULA(out bool accepted) && accepted);
		}
	}
}
