using Jalriren.Core;

namespace Jalriren.Scenes.ExpeditionMenu.Battle
{
    public class BattleAssets
    {
        public static BattleAssets Instance { get; } = new BattleAssets();

        public string GetBattleFieldName()
        {
            return App.core.currentBattleVO.field_name;
        }
    }
}
