/*
 * Holds an inviting player's invitation state. child_players starts as an empty list, so it can be
 * iterated at once and stays non-null until something assigns null to it.
 */
using System.Collections.Generic;

namespace Jalriren.VO
{
	/**
	 * ユーザー招待の親VO
	 */
	public class InvitationVO
	{
		/** 招待成立したユーザー一覧 */
		public List<PlayerVO> child_players = new List<PlayerVO>();
		/** 紹介シナリオ条件未達の有無 */
		public bool senario_invalid;
		/** 招待済みか? */
		public bool invited;
		/** 親プレイヤー情報 */
		public PlayerVO parent_player;
		/** 第一人目の条件 */
		public int first_num;
		/** 第二人目以降の条件 */
		public int second_num;

		public InvitationVO()
		{
		}
	}
}
