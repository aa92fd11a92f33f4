/*
 * Loads the school scene without a setup callback; other scenes use it as their default return
 * target.
 */
using Jalriren.Core;

namespace Jalriren.SceneController
{
    public class SchoolSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "School"; } }

        public static void Load()
        {
            SceneLoader.Instance.LoadSceneAsync("School", null);
        }
    }
}
