using System.Collections.Generic;

namespace Jalriren.VO
{
	/**
	 * ギルドVO
	 */
	public class GuildVO
	{	
		/** ID */
		public int id;
		/** ギルド名 */
		public string name;
		/** コメント */
		public string comment;
		/** 方針コメント */
		public string policy_comment;
		/** 参加条件 */
		public bool accept_flg;
		/** シンボルコード */
		public int symbol_code;
		/** 拠点コード */
		public int base_code;
		/** メンバー一覧 */
		public List<PlayerVO> members;
		/** 承認待ち申請一覧 */
		public List<GuildApplicationVO> applications;
		
		/// <summary>
		/// members and applications are not created here and stay null until assigned.
		/// </summary>
		public GuildVO()
		{
		}
	}
}
