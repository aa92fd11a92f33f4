/*
 * Holds one banner's type, image path and link URL.
 */
namespace Jalriren.VO
{
	/**
	 * ガチャ紹介バナー情報
	 */
	public class IntroduceImageVO
	{	
		public int type;
		public string path;
		public string site_url;
		
		public IntroduceImageVO()
		{
		}
	}
}
