/*
 * Creates one instance of each server proxy at construction, so every caller reaching them through
 * App.proxy shares the same objects. For example, enemy units read FayeProxy's battle field.
 */
using Jalriren.Proxy;

namespace Jalriren.Core
{
    public class ProxyManager
    {
        public GameInfoProxy gameInfoProxy = new GameInfoProxy();
        public PlayerProxy playerProxy = new PlayerProxy();
        public QuestProxy questProxy = new QuestProxy();
        public ExchangeProxy exchangeProxy = new ExchangeProxy();
        public InventoryProxy inventoryProxy = new InventoryProxy();
        public FriendProxy friendProxy = new FriendProxy();
        public PaymentShopProxy paymentShopProxy = new PaymentShopProxy();
        public BattleProxy battleProxy = new BattleProxy();
        public FayeProxy fayeProxy = new FayeProxy();
    }
}
