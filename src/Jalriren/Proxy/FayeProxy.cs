namespace Jalriren.Proxy
{
    public class FayeProxy
    {
        public void ReturnToTitle()
        {
        }
    }
}
