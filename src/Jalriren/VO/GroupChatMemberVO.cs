/*
 * Describes one member entry of a group chat: the player, the owner and sub-leader flags, login
 * state, and a status of STATUS_APPLICATION (1) or STATUS_MEMBER (2).
 */
namespace Jalriren.VO
{
	public class GroupChatMemberVO
	{
		public static int STATUS_APPLICATION = 1;
		public static int STATUS_MEMBER      = 2;
		
		/** 参加しているグループチャットID */
		public int group_chat_id;
		/** オーナー */
		public bool owner_flg;
		/** 副班長 */
		public bool sub_leader_flg;
		/** プレイヤー */
		public PlayerVO playerVO;
		/** ログイン・オンライン */
		public bool player_login;
		/** ステータス */
		public int status;
		
		public GroupChatMemberVO()
		{
		}
	}
}
