namespace Jalriren.Sound
{
    public class SEPlayer
    {
        public void FadeOutAll(float time)
        {
        }
    }
}
