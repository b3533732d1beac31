/*
 * Shows a consent panel after the portal reports a connection, and publishes the player's choice
 * through the static OnEULAChangeValue event, which Start wires to XAPIConfig.SetUserEULA. A user
 * connection gets one of two panels. With a university name it shows the consortium policy and
 * only an accept button. Without one it shows the guest policy with accept and decline buttons. A
 * guest connection gets the anonymous notice with a single OK button that reports false. When
 * XAPIConfig already holds a choice, the panel is skipped and that value is raised again.
 */
using Misalia.Portal;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Misalia.Xapi
{
    public class EULAController : MonoBehaviour
    {
        public delegate void EULAChangeValue(bool isWeeakAnonym);

        [SerializeField] private EULAContainer _eulaContainer;

        /// <summary>
        /// Static, so every instance shares it; each Start adds SetUserEULA once more and each
        /// OnDestroy removes one copy.
        /// </summary>
        public static event EULAChangeValue OnEULAChangeValue;

        private void Start()
        {
            PortalManager.Instance.OnConnectAsUser += OnConnected;
            PortalManager.Instance.OnConnectAsGuest += OnClickAnonymousMode;
            OnEULAChangeValue += XAPIConfig.SetUserEULA;
            InitializeEULA();
        }

        private void OnDestroy()
        {
            if (PortalManager.Instance != null)
            {
                PortalManager.Instance.OnConnectAsUser -= OnConnected;
                PortalManager.Instance.OnConnectAsGuest -= OnClickAnonymousMode;
            }

            OnEULAChangeValue -= XAPIConfig.SetUserEULA;
        }

        private async void OnClickAnonymousMode(bool offline)
        {
            if (XAPIConfig.TryGettingUserEULA(out bool state))
            {
                // Raised without a null check; it relies on the SetUserEULA handler added in
                // Start.
                OnEULAChangeValue(state);
                return;
            }

            var ok = EULAManager.GetOkText();
            var desc = EULAManager.GetAnonymousPolicy();
            // Both texts are awaited together before any part of the panel is changed.
            await Task.WhenAll(ok, desc);

            _eulaContainer.descriptionText.text = desc.Result;
            _eulaContainer.declineButton.GetComponentInChildren<TextMeshProUGUI>(true).text = ok.Result;
            // Only the decline button stays visible, so the single OK click reports false.
            _eulaContainer.acceptButton.gameObject.SetActive(false);
            _eulaContainer.declineButton.gameObject.SetActive(true);
            _eulaContainer.gameObject.SetActive(true);
        }

        private void OnClickEULAAcceptBut()
        {
            _eulaContainer.gameObject.SetActive(false);
            OnEULAChangeValue?.Invoke(true);
        }

        private void OnClickEULADeclinedBut()
        {
            _eulaContainer.gameObject.SetActive(false);
            OnEULAChangeValue?.Invoke(false);
        }

        private async void OnConnected(Dictionary<string, object> receivedData, bool offline)
        {
            if (XAPIConfig.TryGettingUserEULA(out bool state))
            {
                OnEULAChangeValue(state);
                return;
            }

            // Hidden first so the university branch ends with the accept button alone; the guest
            // branch turns it back on below.
            _eulaContainer.declineButton.gameObject.SetActive(false);


            var ok = EULAManager.GetAcceptText();
            string uniName = default;
            if (PortalManager.Instance.Model.UniversityName.TryGet(out uniName))
            {
                var cons = EULAManager.GetConsorPolicy(uniName);
                await Task.WhenAll(ok, cons);
                _eulaContainer.descriptionText.text = cons.Result;
            }
            else
            {
                var no = EULAManager.GetDeclineText();
                var desc = EULAManager.GetGuestPolicy();
                await Task.WhenAll(ok, no, desc);
                _eulaContainer.descriptionText.text = desc.Result;
                _eulaContainer.declineButton.GetComponentInChildren<TextMeshProUGUI>(true).text = no.Result;
                _eulaContainer.declineButton.gameObject.SetActive(true);
            }


            _eulaContainer.acceptButton.GetComponentInChildren<TextMeshProUGUI>(true).text = ok.Result;
            _eulaContainer.acceptButton.gameObject.SetActive(true);
            _eulaContainer.gameObject.SetActive(true);
        }

        private void InitializeEULA()
        {
            _eulaContainer.acceptButton.onClick.AddListener(OnClickEULAAcceptBut);
            _eulaContainer.declineButton.onClick.AddListener(OnClickEULADeclinedBut);
        }
    }
}
