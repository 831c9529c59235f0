/*
 * Before each camera render, makes the camera draw all objects with shader.
 */
using UnityEngine;

public class lyxYinzi : MonoBehaviour {

    [SerializeField]
    private Camera currCamera;
    [SerializeField]
    private Shader shader;
    private void OnPreRender()
    {
        currCamera.SetReplacementShader(shader, string.Empty);
    }
}
