/*
 * Shifts each background horizontally against the camera's movement since the last frame, scaled
 * by how far back that background sits, which gives a depth effect. The scales are rebuilt in
 * Start from each background's z position.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour {

    public Transform[] backgrounds;
    public float[] parallaxScales;
    public float smoothing = 1f;

    private Transform cam;
    private Vector3 previousCamPos;

    void Awake()
    {
        cam = Camera.main.transform;
    }

    // Use this for initialization
    void Start()
    {
        previousCamPos = cam.position;
        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // The inspector values are replaced with the negated z, so a background at z = -5 gets
            // scale 5.
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // If the camera moves +0.2 in x, a background with scale 5 gets a target 1.0 further
            // left.
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];
            float backgroundTargetPosX = backgrounds[i].position.x + parallax;
            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);
            // Lerp's t is smoothing × deltaTime, for example 1 × 0.016, so the background covers
            // only part of the gap each frame.
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);

        }
        previousCamPos = cam.position;
    }
}
