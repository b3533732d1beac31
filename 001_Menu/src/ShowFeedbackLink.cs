/*
 * Fills a feedback popup's three text children, scales it to the canvas reference width and
 * destroys it two seconds later.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShowFeedbackLink : MonoBehaviour
{
    public void InitializeFeedback(string linkText, int scoreToAdd, int comboMultiplicator)
    {
        transform.Find("Link_Text").GetComponent<TextMeshProUGUI>().text = linkText;
        transform.Find("Score_Text").GetComponent<TextMeshProUGUI>().text = scoreToAdd.ToString();
        // Appends, so the prefab's existing Combo_Text stays as a prefix.
        transform.Find("Combo_Text").GetComponent<TextMeshProUGUI>().text += comboMultiplicator.ToString();

        Invoke("KillFeedbackInstance", 2f);

        // A 1920-wide reference keeps scale 1; 960 halves it.
        float multiplicateur = gameObject.GetComponentInParent<CanvasScaler>().referenceResolution.x / 1920f;
        transform.localScale = new Vector3(multiplicateur, multiplicateur, multiplicateur);
    }

    private void KillFeedbackInstance()
    {
        Destroy(gameObject);
    }
}
