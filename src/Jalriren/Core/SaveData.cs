/*
 * Persisted flags, stored in SaveData.json through SavableSingleton.
 */
namespace Jalriren.Core
{
    public class SaveData : SavableSingleton<SaveData>
    {
        public bool loseFlg;
    }
}
