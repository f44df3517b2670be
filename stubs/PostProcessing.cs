// Stand-in for Unity's post-processing package (UnityEngine.Rendering.PostProcessing): nothing is
// drawn; a volume keeps its weight and profile.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessProfile : ScriptableObject { }

    public class PostProcessVolume : MonoBehaviour
    {
        public float weight = 1;
        public PostProcessProfile profile;
    }
}
