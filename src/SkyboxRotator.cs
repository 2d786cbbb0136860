/*
 * Spins the skybox while it is toggled on, setting the angle from total elapsed time, so turning
 * it back on jumps ahead.
 */
using UnityEngine;

public class SkyboxRotator : MonoBehaviour
{
    public float RotationPerSecond = 1.0f;

    private bool _rotate;

    protected void Update()
    {
        if (_rotate)
        {
            RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
        }
    }

    public void ToggleSkyboxRotation()
    {
        _rotate = !_rotate;
    }
}
