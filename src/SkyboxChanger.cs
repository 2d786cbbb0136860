using UnityEngine;
using UnityEngine.UI;

public class SkyboxChanger : MonoBehaviour
{
    public Material[] Skyboxes;
    private Dropdown _dropdown;

    public void Awake()
    {
        // The Dropdown must be on the same GameObject.
        _dropdown = GetComponent<Dropdown>();
    }

    /// <summary>
    /// Skyboxes is indexed by the dropdown value, so it needs an entry for every option.
    /// </summary>
    public void ChangeSkybox()
    {
        RenderSettings.skybox = Skyboxes[_dropdown.value];
        // this sets the rotation of the skybox to 0 so that when a new skybox is selected,
        // it doesn't use the rotation of the previous skybox
        RenderSettings.skybox.SetFloat("_Rotation", 0);
    }
}
