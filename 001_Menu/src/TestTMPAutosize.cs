using UnityEngine;
using TMPro;

/// <summary>
/// Test component that appends the same text to a TextMesh Pro label every two seconds so its
/// autosizing can be watched.
/// </summary>
public class TestTMPAutosize : MonoBehaviour
{
	TextMeshProUGUI tmp;

    /// <summary>
    /// Seconds left until the next append. It counts down from 2.
    /// </summary>
    private float time = 2;
    // Start is called before the first frame update
    void Start()
    {
	    tmp = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
	    
	    // At 60 fps each frame takes off about 0.0167, so the append fires after roughly 120
	    // frames.
	    time -= Time.deltaTime;
	    
	    if (time > 0)
		    return;

	    // Resetting to 2 instead of adding 2 drops any overshoot, so the gaps drift a little past
	    // two seconds.
	    time = 2;
	    // Adds 7 characters per tick and never trims, so the label grows without limit.
	    tmp.text += "ABCXYZ ";
    }
}
