/*
 * Slides a UI panel each frame part of the way toward a target anchored position; Space toggles
 * the target between the origin and a hidden offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    public float ease_factor = 0.1f;

    private RectTransform rt;
    private bool hidden = false;


    // Use this for initialization
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        ProcessControls();

        Vector2 desired_pos = Vector2.zero;
        if (hidden)
            desired_pos = new Vector2(-272f, 0f);

        // With ease_factor 0.1, each frame closes 10% of the gap, so the speed depends on the
        // frame rate and the panel approaches without exactly arriving.
        rt.anchoredPosition += (desired_pos - rt.anchoredPosition) * ease_factor;
    }

    void ProcessControls()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            hidden = !hidden;
        }
    }
}
