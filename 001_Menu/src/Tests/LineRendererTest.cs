/*
 * Unity component that, on Start, gives its LineRenderer a material loaded from Resources and a
 * colour fade from transparent white to opaque white. A missing material is logged but still
 * assigned.
 */
using UnityEngine;
namespace Tests
{
    public class LineRendererTest : MonoBehaviour
    {

        void Start()
        {
            LineRenderer lineRenderer = GetComponent<LineRenderer>();
            Material material = Resources.Load<Material>("Materials/G1LaserMaterial");
            if (material == null)
            {
                Debug.Log("material is null ");
            }
            lineRenderer.material = material;
            lineRenderer.SetColors(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1));
        }
    }
}
