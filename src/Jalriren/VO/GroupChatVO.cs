namespace Jalriren.VO
{
	/// <summary>
	/// my_status -1 means not in the chat; that value has no constant in GroupChatMemberVO.
	/// </summary>
	public class GroupChatVO
	{	
		/** ID */
		public int id;
		/** 名前 */
		public string name;
		/** オーナー */
		public string owner_name;
		/** メンバー数 */
		public int members_count;
		/** 自分のステータス（-1：未所属　1：申請　2：メンバー） */
		public int my_status;
		
		public GroupChatVO()
		{
		}
	}
}
