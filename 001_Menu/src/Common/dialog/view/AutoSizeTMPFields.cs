/*
 * Makes a group of TextMeshPro labels share one font size. Execute starts a coroutine that hides
 * the object through a CanvasGroup and switches on every inactive label and ancestor. It lets TMP
 * auto-size each label up to 250, waits a few fixed-update steps, and takes the smallest resulting
 * size. It then fixes every label at that size, but never below AbsoluteMinSize. Afterwards it
 * switches off only the objects it had activated, shows the group again and sends "_updated"
 * upward. _minSize is never reset, so a later run can only keep or lower the shared size.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;
using Common.dialog.model.xml;

namespace Common.dialog.view
{
	public class AutoSizeTMPFields : MonoBehaviour {

		[SerializeField]
		private string CatégorieDesTextes;

	    public List<TextMeshProUGUI> TMP_To_Check;

		public uint AbsoluteMinSize = 10;

	    /// <summary>
	    /// Starts at int.MaxValue so the first measured label always replaces it.
	    /// </summary>
	    private int _minSize = int.MaxValue;

	    /// <summary>
	    /// Holds only the objects that activateParent switched on, so DeactivateParents restores
	    /// exactly those and no others.
	    /// </summary>
	    private List<GameObject> GameObjectToDeactivate = new List<GameObject>();

        

	    private CanvasGroup _group;

        void Start () {
            
        }

        public void Execute()
        {
            StartCoroutine(InternalExecute());
        }

        private IEnumerator InternalExecute()
        { 

            _group = gameObject.GetComponent<CanvasGroup>();
            if (_group == null)
            {
                _group = gameObject.AddComponent<CanvasGroup>();
            }
            // Alpha 0 hides the labels while they jump between trial sizes during measuring.
            _group.alpha = 0;

            foreach (TextMeshProUGUI tmp in TMP_To_Check)
            {
                if(tmp == null)
                {
                    continue;
                }
                activateParent(tmp.gameObject);
                tmp.enableAutoSizing = true;
                // Upper bound for auto-sizing; each label shrinks from here until its text fits
                // its rect.
                tmp.fontSizeMax = 250;
            }

            // The waits give TMP time to lay out and auto-size the labels before fontSize is read.
            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();

            foreach(TextMeshProUGUI tmp in TMP_To_Check)
            {
                if(tmp == null)
                {
                    continue;
                }
                // Example: labels sized to 36, 28.6 and 40 give _minSize 28, because the cast
                // truncates the fraction.
                if(_minSize > tmp.fontSize)
                {
                    Debug.Log("Police réduite à " + tmp.fontSize + " par " + tmp.gameObject.name);
                    _minSize = (int)tmp.fontSize;
                }
            }

            yield return new WaitForFixedUpdate();

            _updateSizes(_minSize);

            DeactivateParents();

            _group.alpha = 1;
            SendMessageUpwards("_updated", SendMessageOptions.DontRequireReceiver);

        }

        private void _updateSizes(int size)
	    {
	        // Clamp: a measured 8 with AbsoluteMinSize 10 is raised to 10.
	        if (size < AbsoluteMinSize)
	        {
	            size = (int) AbsoluteMinSize;
	        }
            foreach(TextMeshProUGUI tmp in TMP_To_Check)
            {
                if(tmp == null)
                {
                    continue;
                }
                // Auto-sizing is turned off so that the shared size stays fixed.
                tmp.enableAutoSizing = false;
                tmp.fontSize = size;
            }
	    }

        public void DestroyScript()
        {
            Destroy(this);
        }

        /// <summary>
        /// Recurses to the root, activating each inactive object on the way; objects that were
        /// already active are not recorded, so they stay on afterwards.
        /// </summary>
        private void activateParent(GameObject go)
        {
            if (!go.activeSelf)
            {
                Debug.Log("Activating " + go.name);
                go.SetActive(true);
                GameObjectToDeactivate.Add(go);
            }
            if (go.transform.parent != null)
            {
                activateParent(go.transform.parent.gameObject);
            }
        }

        private void DeactivateParents()
        {
            foreach(GameObject go in GameObjectToDeactivate)
            {
                go.SetActive(false);
            }
            GameObjectToDeactivate.Clear();
        }
        

    }
}
