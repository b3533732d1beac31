/*
 * Shows the element the player has just selected, with its text, an open animation and a particle
 * trail from the mouse, and plays the success, failure, source-defeated and explosion feedback for
 * it. Show stores the id and type that a later click sends through Click, after the view closes
 * itself. Opening and closing go through Animator triggers. Setting Active to false fires Close
 * but does not deactivate the object, so the getter reflects activeSelf rather than the last value
 * set. ParticlesExplosion reads majorExplosion, which a caller sets beforehand, to pick the size
 * of the burst.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using G2.Hellink.constants;

namespace G2.Hellink.view
{
    public class SelectedElementView : View, IPointerClickHandler
    {
        public Signal<uint, SelectableElementType> Click = new Signal<uint, SelectableElementType>();
        public Text text;
        public GameObject FeedbackError;
        public GameObject FeedbackSuccessMajor;
        public GameObject FeedbackSuccessMinor;
        public GameObject SourceDefeated;

        public GameObject IconMinor;
        public GameObject IconMajor;
        public bool majorExplosion = true;
        public GameObject CharacterOne;

        private uint id;

        private SelectableElementType type;

        [PostConstruct]
        public void Initialize()
        {
            // At startup this runs the closing path, which only fires the Close trigger on the
            // Animator.
            Active = false;
        }

        /// <summary>
        /// The view is opened first and the text set afterwards. The id and type are kept for
        /// OnPointerClick.
        /// </summary>
        public void Show(string pText, uint pId, SelectableElementType pType)
        {
            Active = true;
            text.text = pText;
            id = pId;
            type = pType;
        }
        public bool Active
        {
            set
            {
                if(value)
                    {
                        gameObject.SetActive(true);
                        // The Animator is enabled here so that the Open trigger set below takes
                        // effect.
                        GetComponent<Animator>().enabled = true;
                        GameObject asset = Resources.Load<GameObject>("Feedbacks/SelectionG2_Particles");
                        if(asset != null)
                        {
                            // The particle starts at the mouse position converted to world space.
                            // Its z is then flattened to 0, and it is sent to the fixed point
                            // (2.35, -1.74) with a straight horizontal movement and a duration
                            // argument of 1.
                            GameObject obj = Instantiate(asset, Camera.main.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
                            obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, 0f);
                            obj.GetComponent<MoveScript>().MoveTo(
                                new Vector3(2.35f, -1.74f, obj.transform.position.z),
                                MoveScript.TypeMovement.StraigthHor,
                                1f);
                        }
                        else
                        {
                            // A missing asset is only logged; the view still opens without the
                            // trail.
                            Debug.LogError("Asset not found : Feedbacks/SelectionG2_Particles");
                        }
                        gameObject.GetComponent<Animator>().SetTrigger("Open");
                    }
                    else
                    {
                        gameObject.GetComponent<Animator>().SetTrigger("Close");
                    }
            }
            get
            {
                return gameObject.activeSelf;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The view closes before dispatching. Before the first Show, id is 0 and type is its
            // default value.
            Active = false;
            Click.Dispatch(id, type);
        }

        public void DisplaySuccessFeedback()
        {
            // Deactivating and then reactivating restarts the feedback object, so it replays even
            // if it is still active from an earlier success.
            FeedbackSuccessMajor.SetActive(false);
            FeedbackSuccessMajor.SetActive(true);
            CharacterOne.GetComponent<Animator>().Play("Aletheia_Objection_eLux", 0, 0.0f);
            Debug.Log("Major Success (view)");
        }

        public void DisplaySuccessFeedbackMinor()
        {
            // The same off-then-on restart is used for the minor feedback.
            FeedbackSuccessMinor.SetActive(false);
            FeedbackSuccessMinor.SetActive(true);
            Debug.Log("Minor Success (view)");
        }

        public void DisplaySourceDefeated()
        {
            SourceDefeated.SetActive(false);
            SourceDefeated.SetActive(true);
            Debug.Log("SourceDefeated (view)");
        }

        public void ParticlesExplosion()
        {
            GameObject asset = Resources.Load<GameObject>("Feedbacks/ExplosionParticle");
            if(asset != null)
            {
                int nbParticle;
                float factor;
                MoveScript.TypeMovement type;
                if(majorExplosion)
                {
                    // A major burst spawns 500 particles, spread within 0.4 * 10 = 4 units of this
                    // object. A minor burst spawns 300 particles, spread within 0.25 * 10 = 2.5
                    // units.
                    nbParticle = 500;
                    factor = 0.4f;
                    type = MoveScript.TypeMovement.ExplosionG2Major;
                }
                else
                {
                    nbParticle = 300;
                    factor = 0.25f;
                    type = MoveScript.TypeMovement.ExplosionG2Minor;
                }
                for(int i=0; i<nbParticle; i++)
                {
                    GameObject obj = Instantiate(asset, this.transform.position, Quaternion.identity);
                    // Each particle is parented to the object tagged MainCanvas, and its scale is
                    // reset to one afterwards because reparenting can change its local scale.
                    obj.transform.SetParent(GameObject.FindGameObjectWithTag("MainCanvas").transform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, 89);
                    // The offset is a random point inside a sphere of radius factor * 10. Its z is
                    // then replaced by the particle's z, which is 89.
                    Vector3 randomSphere = UnityEngine.Random.insideUnitSphere*factor*10;
                    randomSphere = new Vector3(randomSphere.x, randomSphere.y, obj.transform.position.z);
                    obj.GetComponent<MoveScript>().MoveTo(
                        this.transform.position+randomSphere,
                        type,
                        2f);
                }
                if(majorExplosion)
                {
                    // The matching icon plays its Highlight animation after a 1.65 delay.
                    IconMajor.GetComponent<DelayAnimation>().LaunchDelayAnim("Highlight", 1.65f);
                    Debug.Log("MAJOR EXPLOSION");
                }
                else
                {
                    IconMinor.GetComponent<DelayAnimation>().LaunchDelayAnim("Highlight", 1.65f);
                    Debug.Log("MINOR EXPLOSION");
                }
            }
            else
            {
                Debug.LogError("Asset not found : Feedbacks/ExplosionParticle");
            }
        }

        public System.Collections.IEnumerator FailureRulesFeedback() {
            Debug.Log("FailureRulesFeedback");
            // The screen shakes, the coroutine waits 0.2 seconds and the view then closes. This
            // must run as a coroutine, which the mediator does with StartCoroutine.
            Singleton<ShakeScript>.Instance.Shake(0.15f, 0.3f, 0.95f);
            yield return new WaitForSeconds(0.2f);
            Active = false;
        }

        public void LaunchSmallShake()
        {
            Singleton<ShakeScript>.Instance.Shake(0.05f, 1.3f, 0.99f);
        }

        public void LaunchHugeShake()
        {
            Singleton<ShakeScript>.Instance.Shake(1.5f, 0.6f, 0.95f);
        }
    }
}
