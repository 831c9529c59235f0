// Stands in for UnityEngine.Camera and UnityEngine.Shader: a camera (its scripts get OnPreRender each
// frame) that keeps the replacement shader it is given; a shader is a named asset.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Shader replacementShader { get; private set; }
        public string replacementTag { get; private set; }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }
    }

    public class Shader : Object
    {
    }
}
