using Jalriren.Core;

namespace Jalriren.SceneController
{
    public class PowerConfirmSceneController : SceneControllerBase
    {
        public override string sceneName { get { return "PowerConfirm"; } }

        public static void Load()
        {
            SceneLoader.Instance.LoadSceneAsync("PowerConfirm", null);
        }

        protected override void Awake()
        {
            base.Awake();
            onReturnButtonClickDefault = ShopMenuSceneController.Load;
        }
    }
}
